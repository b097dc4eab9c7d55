namespace ADLResources
{
    /// <summary>
    /// The kind of secured data a model member holds.
    /// </summary>
    public enum SecureKindDataEnum
    {
        Attribute
    }
}
