namespace evveVan.Engine
{
    /// <summary>
    /// Sort order for WordListBuilder.Sort, passed to the native sort as an int.
    /// </summary>
    [System.Flags]
    public enum SortFlags : int
    {
        dtsSortByWord = 1,
        dtsSortByCount = 2,
        dtsSortByDocCount = 4,
        dtsSortDescending = 8
    };
}
