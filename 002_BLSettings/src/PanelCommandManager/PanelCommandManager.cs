using BL.Panel.Interfaces;
using BL.Panel.Interfaces.Enum;
using BL.Settings.SettingManagement;
using BL.ThreadSafe;
using BL.Timers.Interfaces;
using LORRITOR.Zeus.Core.Common;
using LORRITOR.Zeus.Core.Interfaces;
using LORRITOR.Zeus.Core.Interfaces.ProcessFlowParameters;
using LORRITOR.Zeus.Core.Model;
using LORRITOR.Zeus.Core.Model.ProcessFlowJob;
using Newtonsoft.Json;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Model;
using PostSharp.Patterns.Threading;
using ServiceBroker.Infrastructure;
using LORRITOR.TimeZone.Interface;
using LORRITOR.TimeZone.Model;
using System;
using System.Collections.Generic;

using WeR.Infrastructure.Interfaces.ZeusPanel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces;
using WeR.Infrastructure.Business.PanelApi;

namespace BL.Settings.PanelCommandManager
{
    /// <summary>
    /// Collection of message items that panel batch commands are added to. Being a List, it keeps
    /// insertion order and accepts duplicate items and null entries.
    /// </summary>
    public class PanelBatchCommandJobBatchItemForMessageCollection : List<IPanelBatchCommandJobBatchItemForMessage>,  IPanelBatchCommandJobBatchItemForMessageCollection
	{
        /// <summary>
        /// Explicit implementation, so this AddRange is reached only through the interface. Calls
        /// on the class itself bind to List.AddRange.
        /// </summary>
        void IPanelBatchCommandJobBatchItemForMessageCollection.AddRange(IEnumerable<IPanelBatchCommandJobBatchItemForMessage> collection )
        {
            // base is used so the call goes to List.AddRange and not back into this interface
            // method.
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
        /// Starts as null and stays null until it is set. Readers must handle null as well as an
        /// empty list.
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
                // The list is stored as given, so later changes by the caller show up in this
                // item.
                panelIds = value;
            }
        }
    }
}
