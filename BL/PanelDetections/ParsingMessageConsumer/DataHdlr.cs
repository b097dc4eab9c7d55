/*
 * Abstract base giving derived handlers three protected string constants, one shared static logger
 * and a public error-state field.
 */
using WeR.Infrastructure.Logging.Entites;
using WeR.Infrastructure.Logging;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    public abstract class DataHdlr
    {
        #region Fields

        #region [ consts ]
        protected const string EVNT_HDR_DELIMITER = "ESIP";
        protected const string HDR_DELIMITER = "PUT home/log/";
        protected const string ACT_DELIMITER = "ACT8";
        #endregion

        /// <summary>
        /// Static, so this one Logger is created once and shared by every instance and subclass.
        /// </summary>
        protected static readonly Logger logger = new Logger(typeof(DataHdlr), WeRLogicalUnit.TCUBF);
        #endregion Fields

        #region Methods

        /// <summary>
        /// Has no initializer, so it starts at the default value of ErrorStates.
        /// </summary>
        public ErrorStates ErrorState;
        #endregion Methods
    }
}
