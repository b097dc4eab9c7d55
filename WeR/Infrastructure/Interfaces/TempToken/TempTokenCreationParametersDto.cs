namespace WeR.Infrastructure.Interfaces.TempToken
{
    public class TempTokenCreationParametersDto
    {
        /// <summary>
        /// The number of digits of a PIN code.
        /// </summary>
        public int Length { get; set; }
    }
}
