namespace WeR.Infrastructure.Interfaces.AdlEventModel.Extentions
{
    /// <summary>
    /// Does what an account's deletion requires of one part of the system.
    /// </summary>
    public interface IDeleteAccountUpdater
    {
        void Update(string account);
    }
}
