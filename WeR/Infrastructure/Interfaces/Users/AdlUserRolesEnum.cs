namespace WeR.Infrastructure.Interfaces.Users
{
    /// <summary>
    /// The role a user holds on an account.
    /// </summary>
    public enum AdlUserRolesEnum
    {
        AdminUser = 1,
        CareGiver = 2,
        Resident = 3,
        // The vendor code names the admin role Admin and Administrator, and gives the Family role
        // the resident's profile.
        Admin = AdminUser,
        Administrator = AdminUser,
        Family = Resident
    }
}
