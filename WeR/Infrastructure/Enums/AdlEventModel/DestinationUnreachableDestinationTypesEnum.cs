namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The kind of destination a panel could not reach; each member carries its one-character code as its Description.
    /// </summary>
    public enum DestinationUnreachableDestinationTypesEnum
    {
    }
}
