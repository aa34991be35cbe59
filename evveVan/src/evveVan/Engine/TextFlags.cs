namespace evveVan.Engine
{
    /// <summary>
    /// Text handling flags of Options.TextFlags, passed to the engine as an int.
    /// </summary>
    [System.Flags]
    public enum TextFlags : int
    {
    };
}
