namespace evveVan.Engine
{
    /// <summary>
    /// Unicode filtering flags of Options.UnicodeFilterFlags, passed to the engine as an int.
    /// </summary>
    [System.Flags]
    public enum UnicodeFilterFlags : int
    {
    };
}
