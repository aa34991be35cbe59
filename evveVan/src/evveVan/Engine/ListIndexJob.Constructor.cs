/*
 * Creates a list index job and records it with ApiObjectCounter.
 */
namespace evveVan.Engine
{
    public partial class ListIndexJob
    {
        public unsafe ListIndexJob() : base(null)
        {
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otListIndexJob);
        }
    }
}
