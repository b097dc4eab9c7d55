/*
 * Holds a command-kind batch-file entry: the constructor fixes its command type, and callers
 * supply its attribute list.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Panel;
namespace BL.Settings.FtpManager
{
	public class PanelBatchFileDataCommand : BasePanelBatchFileData, IPanelBatchFileDataCommand
	{
		/// <summary>
		/// Starts as null until the setter supplies a list.
		/// </summary>
		private List<IPanelBatchFileDataAttribute> _attributes;
		public PanelBatchFileDataCommand()
		{
			this.@PanelBatchFileCommandType=PanelBatchFileCommandTypeEnum.Command;
		}
		public List<WeR.Infrastructure.Interfaces.Panel.IPanelBatchFileDataAttribute> Attributes
		{
			get
			{
				return _attributes;
			}
			set
			{
				_attributes=value;
			}
		}
	}
}
