/*
 * Parses activity messages by delegating to a wrapped parser, then builds point-of-sale records
 * from the raw PoSA bytes that the wrapped parser's record holds. HandlePosaMessage reads that
 * record and acts only when its PoSA block reports PoSA data. FillPosas splits the byte buffer
 * into fixed-size chunks and parses each chunk. Every chunk is parsed against one start/end date
 * pair, chosen by GetFirstDatetime from whether the message has a time zone id.
 */
using BL.PanelDetections.Alert;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.ParsingMessageConsumer;

internal class ExpressADL(Parse<ActivityMessageRecord> baseParser) : ADLDecorator(baseParser)
{
    /// <summary>
    /// Bytes pass straight to the wrapped parser, so parsing here is unchanged and the decorator
    /// adds only PoSA handling.
    /// </summary>
    public override ActivityMessageRecord? ParseBytes(byte[] allBytes)
    {
        return baseParser.ParseBytes(allBytes);
    }

    internal void HandlePosaMessage()
    {
        // Works on the record the wrapped parser holds and replaces its PoSARecords in place;
        // nothing is returned.
        var activityMessageRecord = baseParser.messageRecord as ActivityMessageRecord;

        if (activityMessageRecord.PosaBlock.HasPoSA)
            activityMessageRecord.PosaBlock.PoSARecords = FillPosas(activityMessageRecord);
    }

    private static readonly Logger _logger = new Logger(typeof(Parser), WeRLogicalUnit.PanelDeteciton);

    public class TwoDatesHolder //for PoSA's
    {
        private DateTime _endDateTime;
        private DateTime _startDateTime;

        public TwoDatesHolder(DateTime sd, DateTime ed)
        {
            StartDateTime = sd;
            EndDateTime = ed;
        }

        public DateTime StartDateTime
        {
            get => _startDateTime;
            set => _startDateTime = value;
        }

        public DateTime EndDateTime
        {
            get => _endDateTime;
            set => _endDateTime = value;
        }
    }

    private static PointOfSaleRecord[] FillPosas(ActivityMessageRecord activityMessage)
    {
        // Integer division sets the array length, so a partial trailing record gets no slot; for
        // example, two and a half records' worth of bytes gives two entries.
        var posas = new PointOfSaleRecord[activityMessage!.PosaBlock!.PoSABytesCount / PoSABlock.NumberOfBytesInRecord];

        using var ms = new MemoryStream(activityMessage.PosaBlock.PoSABytes);
        using var br = new BinaryReader(ms);

        var dates = GetFirstDatetime(activityMessage);

        // If the count is not a multiple of 7, the leftover bytes after the last whole record
        // are not read, so every index stays within the array.
        for (var index = 0; index + PoSABlock.NumberOfBytesInRecord <= activityMessage.PosaBlock.PoSABytesCount;
             index += PoSABlock.NumberOfBytesInRecord)
        {
            // The reader and the index both advance by one record size per pass, so posIdx always
            // names the slot for the bytes just read.
            var posIdx = index / PoSABlock.NumberOfBytesInRecord;
            posas[posIdx] = PoSABlock.Parse(br.ReadBytes(PoSABlock.NumberOfBytesInRecord), dates.StartDateTime,
                dates.EndDateTime, activityMessage.TimeZoneOffset, activityMessage.TimeZoneId.HasValue);

            _logger.Debug(nameof(FillPosas), $"Record #{posIdx + 1}: {posas[posIdx]}");
        }

        return posas;
    }

    private static TwoDatesHolder GetFirstDatetime(ActivityMessageRecord activityMessageRecord)
    {
        // When a time zone id is present, the UTC first/last times are used; otherwise the local
        // ones are used.
        return activityMessageRecord.TimeZoneId is not null
            ? new TwoDatesHolder(activityMessageRecord.PosaBlock.FirstPoSaUtcTime,
                activityMessageRecord.PosaBlock.LastPoSaUtcTime)
            : new TwoDatesHolder(activityMessageRecord.PosaBlock.FirstPoSaTime,
                activityMessageRecord.PosaBlock.LastPoSaTime);
    }
}
