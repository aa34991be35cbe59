namespace evveVan.Engine
{
    public partial class SearchJob
    {
        public unsafe SearchJob() : base(null)
        {
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchJob);
        }

        /// <summary>
        /// Runs the search (the engine run of searches is not part of this build yet).
        /// </summary>
        public override bool Execute()
        {
            throw new System.NotImplementedException("SearchJob.Execute");
        }
    }
}
