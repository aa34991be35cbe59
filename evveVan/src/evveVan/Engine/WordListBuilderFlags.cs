namespace evveVan.Engine
{
    /// <summary>
    /// Flags of WordListBuilder.Flags, passed to the native builder as an int.
    /// </summary>
    [System.Flags]
    public enum WordListBuilderFlags : int
    {
    };
}
