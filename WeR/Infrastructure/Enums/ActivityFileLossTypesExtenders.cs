namespace WeR.Infrastructure.Enums
{
    public static class ActivityFileLossTypesExtenders
    {
        /// <summary>
        /// A lost file's gap is stored as a data-lost period whose type is the kind of loss (1 to 3),
        /// apart from the Estimated periods of a bypassed panel.
        /// </summary>
        public static DataLostPeriodTypes ToDataLostPeriodTypes(this ActivityFileLossTypes lossType)
        {
            return (DataLostPeriodTypes)(int)lossType;
        }
    }
}
