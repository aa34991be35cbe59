namespace evveVan.Engine
{
    /// <summary>
    /// Engine type ids of documents (see FileConverter.DetectedTypeId); the engine hands them over as ints.
    /// </summary>
    public enum TypeId : int
    {
    };
}
