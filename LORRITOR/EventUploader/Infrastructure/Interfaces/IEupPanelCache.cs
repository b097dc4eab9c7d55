/*
 * Declares a refreshable cache that maps a panel id to its subscriber ids.
 */
namespace LORRITOR.EventUploader.Infrastructure.Interfaces;

public interface IEupPanelCache
{
    int[] GetPanelSubscribers(int panelId);
    void Refresh();
}
