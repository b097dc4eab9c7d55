namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    public static class AdlConfigFileEntityOperationsEnumExt
    {
        /// <summary>
        /// A configuration file lists every entity the panel keeps, so a deleted one is left out.
        /// </summary>
        public static bool ShouldWriteToFile(this AdlConfigFileEntityOperationsEnum operation)
        {
            return operation != AdlConfigFileEntityOperationsEnum.Delete;
        }
    }
}
