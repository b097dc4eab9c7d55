/*
 * Names the part of the system a log line comes from; Logger writes the member's name in brackets
 * at the start of each line, so renaming a member changes the text in the logs.
 */
namespace WeR.Infrastructure.Logging.Entites
{
    /// <summary>
    /// The part of the system a log line comes from.
    /// </summary>
    public enum WeRLogicalUnit
    {
        /// <summary>
        /// As the first member, General has the value 0 and is the unit a Logger gets when none is
        /// given.
        /// </summary>
        General,
        Adl,
        Admin,
        AlertConsumers,
        AlertManager,
        BDLTaskManagerBlProject,
        BL,
        BL_Managers,
        BL_PDD_ParsingMessageConsumer,
        BllPanel,
        DataAccessTier,
        EventPublish,
        Events,
        LogicalUnit_Eup__Formatters,
        Login,
        Panel,
        PanelCommandManager,
        PanelDeteciton,
        PanelDetectionBL,
        PanelDetections,
        PanelDetectionsParsingMessageServiceComunication,
        RULE_ENGINE,
        SID,
        ServiceBroker,
        Settings,
        SvcParser_AlertConsume,
        TCUBF,
        ZeusWindowsServices
    }
}
