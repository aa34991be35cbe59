namespace evveVan.Engine
{
    public partial class DisposableObject
    {
        /// <summary>
        /// The engine is loaded before any API object makes its first engine call.
        /// </summary>
        static DisposableObject()
        {
            ApiInitializer.Loaded();
        }
    }
}
