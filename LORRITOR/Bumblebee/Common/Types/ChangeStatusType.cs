namespace LORRITOR.Bumblebee.Common.Types
{
    public enum ChangeStatusType
    {
        //Indicates the status to change 1-Bypass to Activate, 2-Bypass to Deactivate
        Activate = 1,
        Deactivate = 2
    }
}
