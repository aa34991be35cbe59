namespace evveVan.Engine
{
    public partial class IndexJob
    {
        public unsafe IndexJob() : base(null)
        {
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otIndexJob);
        }

        /// <summary>
        /// Runs the index job (the engine run of index jobs is not part of this build yet).
        /// </summary>
        public override bool Execute()
        {
            throw new System.NotImplementedException("IndexJob.Execute");
        }
    }
}
