namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The out-of-home block of an activity file.
    /// </summary>
    public interface IOOHBlock
    {
    }
}
