/*
 * Exposes one matter record, an instance allocated through the CClasseWDL layer, as typed .NET
 * properties. The public constructor passes the matter code as a parameter and then calls
 * AlloueInstance with the identifier that the static constructor got from nInitWDL. Every getter
 * runs PrepareAppel, GetMembreInstance with the member name, pGetReturnedValue, then
 * Convert.ChangeType to the property type. Every setter runs PrepareAppel, AddParam with the new
 * value, then SetMembreInstance. Nothing is cached on the .NET side, so every read and write goes
 * back through this layer.
 */
namespace QUARANIA {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class cMatterInfo : WDClasse {
        /// <summary>
        /// Static, so one identifier serves every cMatterInfo; it is assigned only in the static
        /// constructor and passed to AlloueInstance by the public constructor.
        /// </summary>
        protected internal static int m_nIdentifier;
        protected internal CClasseWDL m_clClasseWDL = new CClasseWDL();
        /// <summary>
        /// Only the field initializer runs here: clWDL is not stored and no AlloueInstance call is
        /// made, unlike the public constructor.
        /// </summary>
        protected internal cMatterInfo ( CClasseWDL clWDL ) {
        }
        static cMatterInfo() {
            // The runtime runs this before the first object is created or a static member is read,
            // so m_nIdentifier is already set when any AlloueInstance call below uses it.
            m_nIdentifier = CClasseWDL.nInitWDL( "" , "CaseFunNET.WDL" , 0 , 9 );
        }
        public string MatterCode { get {
// PrepareAppel, AddParam and pGetReturnedValue are static CClasseWDL calls, not calls on
// m_clClasseWDL, so the steps of one access belong together and in this order.
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("MatterCode");
// For a string target, Convert.ChangeType returns null when the returned value is null, and throws
// InvalidCastException when the object does not implement IConvertible.
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("MatterCode");
} }
        public string ClientCode { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ClientCode");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ClientCode");
} }
        public string Matter { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Matter");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Matter");
} }
        public string MatterDescription { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("MatterDescription");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("MatterDescription");
} }
        public string Handler { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Handler");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Handler");
} }
        public string ClientHandler { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ClientHandler");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ClientHandler");
} }
        public string Partner { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Partner");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Partner");
} }
        public string Dept { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Dept");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Dept");
} }
        public System.DateTime Started { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Started");
// Unlike the string getters, a null returned value here throws InvalidCastException, and a text
// value is parsed as a date using the current culture.
object a=CClasseWDL.pGetReturnedValue(typeof(System.DateTime));return (System.DateTime)System.Convert.ChangeType(a,typeof(System.DateTime));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Started");
} }
        public string WType { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("WType");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("WType");
} }
        public string CSMWorkType { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("CSMWorkType");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("CSMWorkType");
} }
        public string ClientName { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ClientName");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ClientName");
} }
        public string ClientAddress { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("ClientAddress");
object a=CClasseWDL.pGetReturnedValue(typeof(string));return (string)System.Convert.ChangeType(a,typeof(string));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("ClientAddress");
} }
        public bool Closed { get {
CClasseWDL.PrepareAppel();
m_clClasseWDL.GetMembreInstance("Closed");
// ChangeType to bool parses the text "True" or "False" and maps a number by zero: 0 gives false
// and 5 gives true; a null value throws InvalidCastException.
object a=CClasseWDL.pGetReturnedValue(typeof(bool));return (bool)System.Convert.ChangeType(a,typeof(bool));} set {
CClasseWDL.PrepareAppel();
CClasseWDL.AddParam(value);
m_clClasseWDL.SetMembreInstance("Closed");
} }
        public cMatterInfo( string sMatterCode ) {
            CClasseWDL.PrepareAppel();
            CClasseWDL.AddParam(sMatterCode);
            // The matter code added just above is the one parameter pending when AlloueInstance
            // runs with the type-wide identifier.
            m_clClasseWDL.AlloueInstance( m_nIdentifier , "cMatterInfo" );
        }
    }
}
