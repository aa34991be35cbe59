namespace evveVan.Engine
{
    public partial class SearchResults
    {
        /// <summary>
        /// Empty results, until a search or setImplementation gives them their own.
        /// </summary>
        public SearchResults()
        {
            Empty();
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchResults);
        }

        protected override void DisposeUnmanagedItems()
        {
            deleteResults();
        }
    }
}
