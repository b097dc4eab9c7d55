namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// What a panel reports it supports, in its production information.
    /// </summary>
    public enum SupportIndicators
    {
    }
}
