namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// Hands out configuration set ids, which number the versions of panels' rules.
    /// </summary>
    public interface IRulesConfigsetProvider
    {
        int? GetNewConfigSetId();
    }
}
