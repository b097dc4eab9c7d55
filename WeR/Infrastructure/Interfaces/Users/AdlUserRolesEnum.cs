namespace WeR.Infrastructure.Interfaces.Users
{
    /// <summary>
    /// The role a user holds on an account.
    /// </summary>
    public enum AdlUserRolesEnum
    {
        AdminUser = 1,
        CareGiver = 2,
        Resident = 3
    }
}
