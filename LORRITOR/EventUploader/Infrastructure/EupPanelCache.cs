/*
 * Loads every CpId and SubscriberId row into a map from panel id to subscriber ids.
 * GetPanelSubscribers loads the map on its first call. Refresh rebuilds the whole map and replaces
 * the field in a single assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRITOR.EventUploader.Infrastructure.Interfaces;
using WeR.DataAccess;

namespace LORRITOR.EventUploader.Infrastructure;

/// <summary>
/// The subscribers of each panel (EupPanelSubscriberTbl), read on first use and again on Refresh.
/// </summary>
public class EupPanelCache : DataAccessBase, IEupPanelCache
{
    private Dictionary<int, int[]> _panelSubscribers;

    public int[] GetPanelSubscribers(int panelId)
    {
        if (_panelSubscribers == null)
        {
            Refresh();
        }

        // An unknown panel gets an empty array, never null, and the health-care consumer reads
        // that as having no subscribers.
        return _panelSubscribers.TryGetValue(panelId, out var subscribers) ? subscribers : Array.Empty<int>();
    }

    public void Refresh()
    {
        var rows = new List<(int PanelId, int SubscriberId)>();
        using var connection = OpenConnection();
        var reader = CreateCommand(connection, "SELECT CpId, SubscriberId FROM EupPanelSubscriberTbl").ExecuteReader();
        while (reader.Read())
        {
            rows.Add((reader.GetInt32(0), reader.GetInt32(1)));
        }

        reader.Close();
        // For example, rows (5,1), (5,2) and (7,3) give 5 → [1,2] and 7 → [3], with ids kept in
        // read order.
        _panelSubscribers = rows.GroupBy(o => o.PanelId).ToDictionary(o => o.Key, o => o.Select(row => row.SubscriberId).ToArray());
    }
}
