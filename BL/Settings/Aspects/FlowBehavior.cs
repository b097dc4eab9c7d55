namespace BL.Settings.Aspects
{
    /// <summary>
    /// What an exception aspect does when its method throws: ReturnDefault returns the default of
    /// the method's type instead.
    /// </summary>
    public enum FlowBehavior
    {
        ReturnDefault
    }
}
