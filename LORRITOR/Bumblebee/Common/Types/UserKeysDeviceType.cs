namespace LORRITOR.Bumblebee.Common.Types
{
    public enum UserKeysDeviceType
    {
        /// <summary>
        /// device for consult
        /// </summary>
        Consult = 0,
        /// <summary>
        /// device of small dimension to arm and disarm, with or without indication on a display
        /// </summary>
        KeyFob = 1,
        /// <summary>
        /// Numbering is explicit; keep existing values when adding members.
        /// </summary>
        VFPanel = 2,
        TagReader = 3,
        Other = 4
    }
}
