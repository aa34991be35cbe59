namespace evveVan.Engine
{
    /// <summary>
    /// Sort order for WordListBuilder.Sort, passed to the native sort as an int.
    /// </summary>
    [System.Flags]
    public enum SortFlags : int
    {
        dtsSortByCount = 2,
        dtsSortDescending = 8
    };
}
