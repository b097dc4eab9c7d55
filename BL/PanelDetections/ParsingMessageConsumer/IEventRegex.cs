/*
 * Defines numeric error codes, plus a contract for objects that parse an expression and expose the
 * resulting regex Match, its text and a success flag.
 */
using System.Text.RegularExpressions;

namespace BL.PanelDetections.ParsingMessageConsumer
{
    public enum ErrorStates
    {
        NO_ERROR, //0
        ERR_ACTVT_PARAMS,
        ERR_INVALID_DATE,
        ERR_INVALID_ACCOUNT,
        ERR_INVALID_HEADER,
        ERR_FILE_ACCESS,
        /// <summary>
        /// Pinned to 255, while the members above it take 0 through 5 in declaration order.
        /// </summary>
        ERR_EXCEPTION = 255
    }

    public interface IEventRegexMatcher
    {
        void ParseExpression();
        String GetANL(out int matchIndex);

        String MatchText { get; set; }

        bool Success { get; set; }

        Match MatchExpression { get; set; }
    }
}
