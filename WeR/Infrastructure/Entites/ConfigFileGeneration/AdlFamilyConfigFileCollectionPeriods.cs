namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The period slots of a configuration file: batches of NumberOfPeriodsPerBatch, the last slot
    /// of each batch ending with PeriodSectionEnd.
    /// </summary>
    public static class AdlFamilyConfigFileCollectionPeriods
    {
        public const int NumberOfPeriods = 16;

        public const int NumberOfPeriodsPerBatch = 8;

        public const string PeriodSectionEnd = "\\$";
    }
}
