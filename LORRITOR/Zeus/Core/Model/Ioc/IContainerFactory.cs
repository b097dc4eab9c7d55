/*
 * Contract for a component that adds its registrations to a given IIocManager.
 */
namespace LORRITOR.Zeus.Core.Model.Ioc
{
    public interface IContainerFactory
    {
        void Register(IIocManager iocManager);
    }
}
