/*
 * Interface that declares no members, so implementing it requires nothing.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Api
{
    public interface IAlertIntervalConfig
    {
    }
}
