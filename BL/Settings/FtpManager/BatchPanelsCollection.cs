/*
 * Holds batch panel entries as a list and answers status questions about them. Finished and
 * can-run status sets come from BatchFileEnumsExtensions. Each filter resolves an
 * IBatchPanelsCollection from IocManager and fills it through the explicit AddRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Infrastructure;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
    public class BatchPanelsCollection : List<IBatchPanelData>, IBatchPanelsCollection
    {
        [SkipAspectForNonDevEnvironment]
        public bool IsAllPanelsFinishedProcess()
        {
            // Fetched once into a local, so the status list is not rebuilt for each panel.
            List<BatchPanelStatus> finishedStatusesList = GetFinishedStatusesList();
            // All returns true on an empty collection, so having no panels counts as all finished.
            return this.All(o => finishedStatusesList.Contains(o.BatchPanelStatus));
        }

        [SkipAspectForNonDevEnvironment]
        private List<BatchPanelStatus> GetFinishedStatusesList()
        {
            return BatchFileEnumsExtensions.GetFinishedStatusesList();
        }

        [SkipAspectForNonDevEnvironment]
        private List<BatchPanelStatus> GetCanRunStatusesList()
        {
            return BatchFileEnumsExtensions.GetCanRunStatusesList();
        }

        [SkipAspectForNonDevEnvironment]
        void IBatchPanelsCollection.AddRange(IEnumerable<IBatchPanelData> collection)
        {
            base.AddRange(collection);
        }

        [SkipAspectForNonDevEnvironment]
        public IBatchPanelsCollection FilterByCanRunStatus()
        {
            List<BatchPanelStatus> canRunStatuses = GetCanRunStatusesList();
            IBatchPanelsCollection res = IocManager.Instance.Resolve<IBatchPanelsCollection>();
            // Panels keep their original order.
            res.AddRange(this.Where(o => canRunStatuses.Contains(o.BatchPanelStatus)));
            return res;
        }

        [SkipAspectForNonDevEnvironment]
        public IBatchPanelsCollection FilterByPanelIds(List<int> panelIds)
        {
            IBatchPanelsCollection res = IocManager.Instance.Resolve<IBatchPanelsCollection>();
            // The negation keeps only panels whose PanelId is absent from panelIds, so the list
            // names panels to drop; a null list throws once any panel is checked.
            res.AddRange(this.Where(o => !panelIds.Contains(o.PanelId)));
            return res;
        }
    }
}
