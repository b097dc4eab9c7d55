/*
 * Finds a device message header in a text with one compiled regular expression and exposes the
 * match and its named groups (protocol version, device, account, timestamps and optional
 * sections). The constructor only stores the text, so ParseExpression must run before
 * MatchExpression is read. When the header is not found, ParseExpression logs up to 150 characters
 * of the text and throws. GetANL works on its own, returning the first "ANL" tag with its digits
 * and where it starts.
 */
#region Usings

using System;
using System.Text.RegularExpressions;
using log4net;


#endregion

namespace BL.PanelDetections.ParsingMessageConsumer
{
   class EventMatcher :
       IEventRegexMatcher
    {
        #region Data
        /// <summary>
        /// One static logger is shared by every instance and named after the declaring type.
        /// </summary>
        protected static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The pattern is unanchored, so the header can start anywhere in the text. Optional
        /// sections must appear in the listed order. The ACT body is lazy and stops at the first
        /// "ANL" or at the end. Singleline lets "." cross newlines, so when PSA is present, psaTxt
        /// takes the rest of the text and the later sections match empty.
        /// </summary>
        private static readonly Regex FileHeaderRegularExpression =
            new Regex(
                "EHCA(?<protocolVersion>\\d{3})"+
                "VER00000008(?<deviceType>\\d{2})(?<model>\\d{2})(?<modelVersion>\\d{4})"+
                "SEI00000018(?<account>\\d{8})(?<datetime>\\d{14})(?<fileCounter>[0-9A-F]{2})"+
                "(TZI00000004(?<TimeZoneId>[0-9A-F]{4}))?(TZO00000004(?<TimeZoneOffset>[0-9A-F]{4}))?"+
                "TTR00000003(?<communicationChannel>\\d{3})"+
                "SFV00000009(?<panelVersion>\\d{6})(?<panelMemoryMap>\\d{3})"+
                "LOS00000001(?<previousFileLost>[0-3])"+
                "(DTF0000000C(?<firstActivityTimestamp>\\d{12})DTL0000000C(?<lastActivityTimestamp>\\d{12})ACT(?<contentLength>[0-9A-F]{8})((.|\\n|\\r|\\t|\\s|\\S|\\0)*?)(?=ANL|$))?"+
                "(ANL(?<analyze>[0-9A-F]{9}))?"+
                "(SAF0000000C(?<safTxt>\\d{12})SAL0000000C(?<salTxt>\\d{12})PSA(?<psaTxt>.*))?"+
                "(OHS00000001(?<OutOfHomeStatus>[0-2]{1}))?"+
                "(OHD0000000C(?<OutOfHomeDate>[0-9a-fA-F]{12}))?"+
                "(OHR(?<OutOfHomeContent>[0-9A-F]{8})((.|\\n|\\r|\\t|\\s|\\S|\\0)*))?",
                RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        private const string Pattern =
               "EHCA(?<protocolVersion>\\d{3})" +
               "VER00000008(?<deviceType>\\d{2})(?<model>\\d{2})(?<modelVersion>\\d{4})" +
               "SEI00000018(?<account>\\d{8})(?<datetime>\\d{14})(?<fileCounter>[0-9A-F]{2})" +
               "(TZI00000004(?<TimeZoneId>[0-9A-F]{4}))?(TZO00000004(?<TimeZoneOffset>[0-9A-F]{4}))?" +
               "TTR00000003(?<communicationChannel>\\d{3})" +
               "SFV00000009(?<panelVersion>\\d{6})(?<panelMemoryMap>\\d{3})" +
               "LOS00000001(?<previousFileLost>[0-3])" +
               "(DTF0000000C(?<firstActivityTimestamp>\\d{12})DTL0000000C(?<lastActivityTimestamp>\\d{12})ACT(?<contentLength>[0-9A-F]{8})((.|\\n|\\r|\\t|\\s|\\S|\\0)*?)(?=ANL|$))?" +
               "(ANL(?<analyze>[0-9A-F]{9}))?" +
               "(SAF0000000C(?<safTxt>\\d{12})SAL0000000C(?<salTxt>\\d{12})PSA(?<psaTxt>.*))?" +
               "(OHS00000001(?<OutOfHomeStatus>[0-2]{1}))?" +
               "(OHD0000000C(?<OutOfHomeDate>[0-9a-fA-F]{12}))?" +
               "(OHR(?<OutOfHomeContent>[0-9A-F]{8})((.|\\n|\\r|\\t|\\s|\\S|\\0)*))?";


        /// <summary>
        /// Takes "ANL" plus every decimal digit after it, whereas the header's analyze group takes
        /// exactly nine hexadecimal characters.
        /// </summary>
        private const string ANLPattern = "ANL(\\d+)";

        private static readonly Regex ANLRegularExpression = new Regex(ANLPattern, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        #endregion

        #region Properties

        public string MatchText { get; set; }


        public bool Success { get; set; }

        public Match MatchExpression { get; set; }

        #endregion

        #region C'Tor

        /// <summary>
        /// No parsing happens here; Success stays false until ParseExpression runs.
        /// </summary>
        public EventMatcher(string matchText)
        {
            MatchText = matchText;
        }
        #endregion

        #region Methods
        public void ParseExpression()
        {
            // A null MatchText makes Regex.Match throw ArgumentNullException before any logging.
            var matchResult = FileHeaderRegularExpression.Match(MatchText);
            Success = matchResult.Success;

            if (!Success)
            {
                logger.Warn("----> NOT V1 Activity format! ignoring data..");
                // Math.Min keeps Substring in range for texts shorter than 150 characters.
                logger.Warn("----> Header = " + MatchText.Substring(0, Math.Min(150, MatchText.Length)));
                throw new ArgumentException($"Error parsing message header");
            }
            // Set only after a successful match, so a failed call leaves any earlier value in
            // place.
            MatchExpression = matchResult;
        }

        public string GetANL(out int matchIndex)
        {
            matchIndex = 0;
            var m = ANLRegularExpression.Match(MatchText);
            // A failed match reports Index 0 and an empty Value, so only the returned string
            // separates "not found" from a tag at the start.
            matchIndex = m.Index;
            return m.Value;
        }
        #endregion
    }
}
