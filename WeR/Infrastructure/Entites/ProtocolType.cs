namespace WeR.Infrastructure.Entites
{
    /// <summary>
    /// The wire protocol a panel speaks.
    /// </summary>
    public enum ProtocolType
    {
        Default,
        AdlDefault,
        Livewire,
        WeR
    }
}
