/*
 * Creates a token of the requested type from the creation parameters.
 */
namespace WeR.Infrastructure.Interfaces.TempToken
{
    public interface ITempTokenHandler
    {
        TToken CreateTempToken<TToken>(TempTokenCreationParametersDto parametersDto) where TToken : ITempToken;
    }
}
