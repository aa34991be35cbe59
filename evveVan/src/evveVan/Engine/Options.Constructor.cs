namespace evveVan.Engine
{
    public partial class Options
    {
        /// <summary>
        /// Options with every value at its default; counted, as Dispose uncounts it.
        /// </summary>
        public Options()
        {
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otOptions);
        }
    }
}
