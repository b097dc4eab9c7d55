/*
 * Enum with Arm as 1 and Disarm as 2; zero has no name.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ArmActionType
    {
        Arm = 1,
        Disarm = 2
    }

}
