/*
 * Holds batched panel command job data as plain items, each carrying a process job id, a batch id
 * and a list of panel ids, gathered in a list-backed collection that satisfies the collection
 * interface.
 */
using LORRITOR.Zeus.Core.Model;
using Newtonsoft.Json;
using PostSharp.Patterns.Model;
using PostSharp.Patterns.Threading;
using ServiceBroker.Infrastructure;
using System;
using System.Collections.Generic;

using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces;

namespace BL.Settings.PanelCommandManager
{
    public class PanelBatchCommandJobBatchItemForMessageCollection : List<IPanelBatchCommandJobBatchItemForMessage>,  IPanelBatchCommandJobBatchItemForMessageCollection
	{
        /// <summary>
        /// Explicit implementation so that callers holding only the interface reach List.AddRange,
        /// which appends the items in enumeration order and throws on a null sequence.
        /// </summary>
        void IPanelBatchCommandJobBatchItemForMessageCollection.AddRange(IEnumerable<IPanelBatchCommandJobBatchItemForMessage> collection )
        {
            base.AddRange(collection);
        }
    }

    public class PanelBatchCommandJobBatchItemForMessage : IPanelBatchCommandJobBatchItemForMessage
	{
        private Guid processJobId;
        public Guid ProcessJobId
        {
            get
            {
                return processJobId;
            }
            set
            {
                processJobId = value;
            }
        }

        private Guid batchId;
        public Guid BatchId
        {
            get
            {
                return batchId;
            }
            set
            {
                batchId = value;
            }
        }
        /// <summary>
        /// Starts null until set; the getter hands out the stored list itself, so a caller's edits
        /// to it change this item.
        /// </summary>
        private List<int> panelIds;
        public List<int> PanelIds
        {
            get
            {
                return panelIds;
            }
            set
            {
                panelIds = value;
            }
        }
    }
}
