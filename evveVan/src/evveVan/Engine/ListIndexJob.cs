/*
 * Holds the settings for listing an index's contents and runs that listing through a native job
 * object. The properties only store values. Execute builds a native list-index job from them and
 * hands it to the base class's ExecuteJob. When the job succeeds and OutputToString is set,
 * Execute reads the produced text back into OutputString. ExecuteInThread, IsThreadDoneWait and
 * AbortThread forward to the base class's thread helpers.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices; 
 
namespace evveVan.Engine {
  public partial class ListIndexJob : NetJobBase {
    private string m_indexPath; 
    private string m_outputFile; 
    private string m_outputString; 
    private bool m_outputToString; 
    private string m_toMatch; 
    private ListIndexFlags m_listIndexFlags; 
    private int m_outputStringMaxSize; 
    private void NetFinalize() {} 
    
    public string IndexPath {
      get {
        return this.m_indexPath; 
      }
      set {
        this.m_indexPath = value; 
      }
    }
    
    public string OutputFile {
      get {
        return this.m_outputFile; 
      }
      set {
        this.m_outputFile = value; 
      }
    }
    
    public string OutputString {
      get {
        return this.m_outputString; 
      }
      set {
        this.m_outputString = value; 
      }
    }
    
    public bool OutputToString {
      get {
        return this.m_outputToString; 
      }
      set {
        this.m_outputToString = value; 
      }
    }
    
    public string ToMatch {
      get {
        return this.m_toMatch; 
      }
      set {
        this.m_toMatch = value; 
      }
    }
    
    public ListIndexFlags ListIndexFlags {
      get {
        return this.m_listIndexFlags; 
      }
      set {
        this.m_listIndexFlags = value; 
      }
    }
    
    public int OutputStringMaxSize {
      get {
        return this.m_outputStringMaxSize; 
      }
      set {
        this.m_outputStringMaxSize = value; 
      }
    }
    [return: MarshalAs(UnmanagedType.U1)] 
    unsafe public override bool Execute() {
      DListIndexJob* listIndexJob; 
      // Raw storage of 364 bytes for the native job. The native initializer runs on it separately,
      // so a failure there must release this storage by hand.
      DListIndexJob* allocated = (DListIndexJob*)Module1.@new(364u); 
      // Becomes true only once the native initializer returns. If the initializer throws, the
      // finally block sees false and deletes the raw allocation so it is not leaked.
      bool constructed = false; 
      try {
        if (allocated != null) {
          listIndexJob = Module1.dtaInitDListIndexJob(allocated); 
        }
        else {
          listIndexJob = null; 
        }
        constructed = true; 
      }
      finally {
        if (!constructed) {
          Module1.delete(allocated); 
        }
      }
      Module1.dtassPutStr(&listIndexJob->m_indexPath, this.m_indexPath); 
      listIndexJob->m_listIndexFlags = (int)this.m_listIndexFlags; 
      // String output is switched on through a native setter rather than a direct field write.
      if (this.m_outputToString) {
        Module1.dtaListIndexJobSetOutputToString(listIndexJob); 
      }
      Module1.dtassPutStr(&listIndexJob->m_toMatch, this.m_toMatch); 
      Module1.dtassPutStr(&listIndexJob->m_outputFile, this.m_outputFile); 
      int maxSize = m_outputStringMaxSize; 
      // Only a positive limit is written. Zero or a negative value leaves the native job's own
      // default in place.
      if (maxSize > 0) {
        listIndexJob->m_outputStringMaxSize = maxSize; 
      }
      bool returnVal; 
      returnVal = this.ExecuteJob((DJobBase*)listIndexJob); 
      // The native output text is read back only when the job reported success and string output
      // was requested. Otherwise OutputString keeps its previous value.
      if (returnVal && this.m_outputToString) {
        this.m_outputString = Module1.ToNetString(&listIndexJob->m_outputStr); 
      }
      return returnVal; 
    }
    public void ExecuteInThread() {
      this.ExecuteInThreadImp(); 
    }
    [return: MarshalAs(UnmanagedType.U1)] 
    public bool IsThreadDoneWait(int millisecondsToWait) {
      return this.IsThreadDoneWaitImp(millisecondsToWait); 
    }
    public void AbortThread() {
      this.AbortThread(AbortValue.Cancel); 
    }
    protected override void DisposeUnmanagedItems() {
      base.DisposeUnmanagedItems(); 
    }
    [HandleProcessCorruptedStateExceptions] 
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0) {
      if (A_0) {
        // The return inside try still runs the finally block, so base.Dispose(true) is called on
        // the disposing path.
        try {
          return; 
        }
        finally {
          base.Dispose(true); 
        }
      }
      else {
        base.Dispose(false); 
      }
    }
  }
}
