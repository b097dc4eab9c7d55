/*
 * Lists analysis process kinds with fixed numeric values. The numbers have gaps (4 to 26, 28 and
 * 36 are unnamed), so casting an arbitrary integer may yield an undefined member.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum ADLAnalysisProcessTypes
    {
        ActvtUsrPrsnceTbl           = 1,
        ActvtGroupTbl               = 2,
        RtConfigTbl                 = 3,
        DlyAnlysis                  = 27,
        DailyPattern                = 29,
        Histogram                   = 30,
        OptmzScenrios               = 31,
        LowActvt                    = 32,
        PossibleFall                = 33,
        PushCnfig                   = 34,
        ActvtLogicThCls             = 35,
        SysFaultOverride            = 37,
        CnfigDataOverride           = 38
    }
}
