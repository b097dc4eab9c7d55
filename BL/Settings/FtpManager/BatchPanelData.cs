/*
 * Holds one batch panel's account, vendor, status, date and retry fields as a record
 * Newtonsoft.Json can serialize, plus a readable multi-line summary.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
	public class BatchPanelData : IBatchPanelData
	{
		public string AccountNumber { get; set; }

		public DateTime UpdatedDate { get; set; }

		public DateTime CreatedDate { get; set; }

		public int VendorId { get; set; }

		public string VendorName { get; set; }

		public BatchPanelStatus BatchPanelStatus { get; set; }

		/// <summary>
		/// Newtonsoft.Json skips this property both ways, so it must be set in code after
		/// deserializing, unlike RetryCount.
		/// </summary>
		[JsonIgnore]
		public int MaxRetryCount { get; set; }

		public int RetryCount { get; set; }

		public int PanelId { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// Writes seven "Name: value" lines and leaves out retry counts and Description; dates use
		/// the current culture's default format.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendLine(string.Format("PanelId: {0}", PanelId));
			builder.AppendLine(string.Format("AccountNumber: {0}", AccountNumber));
			builder.AppendLine(string.Format("VendorId: {0}", VendorId));
			builder.AppendLine(string.Format("VendorName: {0}", VendorName));
			builder.AppendLine(string.Format("BatchPanelStatus: {0}", BatchPanelStatus.ToString()));
			builder.AppendLine(string.Format("UpdatedDate: {0}", UpdatedDate));
			builder.AppendLine(string.Format("CreatedDate: {0}", CreatedDate));
			return builder.ToString();
		}
	}
}
