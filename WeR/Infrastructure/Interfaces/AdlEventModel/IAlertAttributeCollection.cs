namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The attributes of an alert.
    /// </summary>
    public interface IAlertAttributeCollection
    {
    }
}
