/*
 * Declares an id-keyed cache of subscriber managers with removal and service-stop hooks.
 */
namespace LORRITOR.EventUploader.Infrastructure.Interfaces;

public interface IEupSubscriberManagerCache
{
    ISubscriberManager Get(int id);
    void OnServiceStop();
    void Remove(int id);
}
