using System.Text;
using System.Text.RegularExpressions;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace TcpListenerService;

/// <summary>
/// Cuts what a panel sends into its messages and hands each to the parser's queue: an alert runs
/// from "EHCP" to its closing '!' and the four checksum characters after it (the parser counts
/// them: a resent alert differs from the first sending in its last five characters, and the
/// low-activity rules end five characters before the end); an activity file is an upload whose
/// header ends with an empty line and gives the length of the file after it in "Content-Length:".
/// Data that starts neither an alert nor an upload's request line is dropped up to the next message.
/// </summary>
public class PanelMessageReader
{
    public const string ParserLogicUnit = "ADLParser";
    private const string AlertStart = "EHCP";
    private const char AlertEnd = '!';
    private const int AlertChecksumLength = 4;
    private const string UploadHeaderEnd = "\r\n\r\n";
    private const int MaxPendingLength = 1024 * 1024;
    private static readonly Regex ContentLength = new(@"Content-Length: *(\d+)", RegexOptions.IgnoreCase);
    private static readonly Regex MessageStart = new(@"EHCP|[A-Z]+ \S+ HTTP/\S+\r\n");

    private readonly Logger _logger = new(typeof(PanelMessageReader), WeRLogicalUnit.ZeusWindowsServices);
    private readonly List<byte> _received = new();

    public void Read(byte[] buffer, long offset, long size)
    {
        _received.AddRange(new ArraySegment<byte>(buffer, (int)offset, (int)size));
        while (TakeMessage() is { } message)
        {
            Publish(message.Data, message.IsAlert);
        }
    }

    private (byte[] Data, bool IsAlert)? TakeMessage()
    {
        var text = Encoding.Latin1.GetString(_received.ToArray());
        var start = text.Length - text.TrimStart().Length;
        var next = MessageStart.Match(text, start);
        if (next.Success && next.Index > start)
        {
            _logger.Warn(nameof(TakeMessage), "Data that is no panel message dropped");
            _received.RemoveRange(0, next.Index);
            return TakeMessage();
        }

        var isAlert = text.IndexOf(AlertStart, start, StringComparison.Ordinal) == start;
        var end = isAlert ? FindAlertEnd(text, start) : FindUploadEnd(text, start);
        if (end < 0)
        {
            if (text.Length - start > MaxPendingLength)
            {
                _logger.Warn(nameof(TakeMessage), "Data that is no panel message dropped");
                _received.Clear();
            }

            return null;
        }

        var data = _received.GetRange(start, end - start).ToArray();
        _received.RemoveRange(0, end);
        return (data, isAlert);
    }

    private static int FindAlertEnd(string text, int start)
    {
        var alertEnd = text.IndexOf(AlertEnd, start);
        return alertEnd < 0 || alertEnd + 1 + AlertChecksumLength > text.Length ? -1 : alertEnd + 1 + AlertChecksumLength;
    }

    /// <summary> The end of the upload, or -1 while its header or file is not all here. </summary>
    private static int FindUploadEnd(string text, int start)
    {
        var headerEnd = text.IndexOf(UploadHeaderEnd, start, StringComparison.Ordinal);
        var length = headerEnd < 0 ? Match.Empty : ContentLength.Match(text, start, headerEnd - start);
        if (!length.Success)
        {
            return -1;
        }

        var end = headerEnd + UploadHeaderEnd.Length + int.Parse(length.Groups[1].Value);
        return end <= text.Length ? end : -1;
    }

    private void Publish(byte[] data, bool isAlert)
    {
        var payloadFactory = IocManager.Instance.Resolve<IServerMessagePayloadFactory>();
        IByteServerMessagePayload payload = isAlert
            ? payloadFactory.Build<IAlertByteServerMessagePayload>()
            : payloadFactory.Build<IActivitiesByteServerMessagePayload>();
        payload.Data = data;
        var message = IocManager.Instance.Resolve<IServerMessageBuilder>().Build(payload);
        using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(ParserLogicUnit);
        publisher.Publish(message).Wait();
    }
}
