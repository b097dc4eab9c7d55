/*
 * Holds one on/off flag for each of fourteen alert kinds. Every flag starts false, so an instance
 * created without setting any flag turns all of these alerts off. The property names stay in lower
 * camel case as they stand.
 */
namespace WeR.Infrastructure.Entites.User
{
    /// <summary>
    /// Which alerts a user receives.
    /// </summary>
    public class AlertPreferencesSettings
    {
        public bool sos { get; set; }

        public bool doorOpen { get; set; }

        public bool notAtHome { get; set; }

        public bool presence { get; set; }

        public bool lowActivity { get; set; }

        public bool excessiveActivity { get; set; }

        public bool possibleFall { get; set; }

        public bool abnormalActivity { get; set; }

        public bool unexpectedEntryExit { get; set; }

        public bool smoke { get; set; }

        public bool waterLeakage { get; set; }

        public bool extremeTemperature { get; set; }

        public bool technical { get; set; }

        public bool gas { get; set; }
    }
}
