/// <summary>
/// Loads the search engine when the class is first used and keeps the outcome in the static bOK
/// that Loaded reports. Live API objects are also counted per type. Creating the static instance
/// runs LoadEngine once through the instance constructor, and the static constructor then runs it
/// again and keeps that second result.
/// </summary>
internal class ApiInitializer
{
    public static ApiInitializer instance;
    
    public static bool bOK;

    static ApiInitializer()
    {
      instance = new ApiInitializer();
      bOK = false;
      bOK = Module1.LoadEngine();
    }

    public ApiInitializer()
    {
      bOK = Module1.LoadEngine();
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Loaded()
    {
        return bOK;
    }
}

internal class ApiObjectCounter
{
    public enum ApiObjectType
    {
        /// <summary>
        /// otTypeFirst and otWordListBuilder share the value 0.
        /// </summary>
        otTypeFirst,
        otWordListBuilder = 0,
        otFileConverter = 1,
        otIndexJob = 2,
        otJobErrorInfo = 3,
        otSearchFilter = 4,
        otSearchJob = 5,
        otSearchReportJob = 6,
        otSearchResults = 7,
        otOptions = 8,
        otServer = 9,
        otIndexCache = 10,
        otListIndexJob = 11,
        otTypeCount = 12
    };
    
    /// <summary>
    /// Holds one live count for each type from 0 to 11.
    /// </summary>
    protected static int[] count = new int[12];

    public static void OnCreate(ApiObjectCounter.ApiObjectType type)
    {
        // The unsigned cast turns negative values into very large ones, so these and otTypeCount
        // (12) are ignored rather than indexing outside the array.
        if ((uint)type <= (uint)ApiObjectCounter.ApiObjectType.otListIndexJob)
          ++count[(int) type];
    }

    public static void OnDelete(ApiObjectCounter.ApiObjectType type)
    {
        if ((uint)type <= (uint)ApiObjectCounter.ApiObjectType.otListIndexJob)
          --count[(int) type];
    }
}
