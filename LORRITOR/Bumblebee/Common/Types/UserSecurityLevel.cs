namespace LORRITOR.Bumblebee.Common.Types
{
    /// <summary>
    /// User security level
    /// </summary>
    public enum UserSecurityLevel
    {
        /// <summary>
        /// Master user
        /// </summary>
        Master,
        /// <summary>
        /// A standard user that can enable and disable the central unit
        /// </summary>
        Standard,
        /// <summary>
        /// A guard user that can operate on the central unit but has no enable right.
        /// </summary>
        Guard,
        /// <summary>
        /// Main facility door user.
        /// </summary>
        AccessOnly,
        /// <summary>
        /// Temporary user
        /// </summary>
        Temporary
    }
}
