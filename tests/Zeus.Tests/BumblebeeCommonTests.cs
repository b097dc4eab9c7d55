/*
 * Checks the Bumblebee argument formatters, each of which parses its slice of a field into a value
 * and converts the value back to the same text. It also covers a list of elements read through
 * attributed properties, and the panel type to protocol converter.
 */
using LORRITOR.Bumblebee.Common.Converters;
using LORRITOR.Bumblebee.Common.Exceptions;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Types.CharEnum;
using LORRITOR.Bumblebee.Common.Types.StringEnum;
using WeR.Infrastructure.Entites;
using Xunit;

namespace Zeus.Tests;

public class BumblebeeCommonTests
{
    /// <summary>
    /// Each row's field fills the formatter's whole length. FFFE reads as two's complement -2, the
    /// single-negative formatter maps only FFFF to -1, and in the schedule date and time 0E and 1E
    /// give hour 14 and minute 30.
    /// </summary>
    public static TheoryData<BasicArgumentFormatter, string, object> Fields => new()
    {
        { new NumberHexArgumentFormatter(1, 4, "{0:X4}"), "00FF", 255 },
        { new SmallSignedNumberHexArgumentFormatter(1, 4, "{0:X4}"), "FFFE", (short)-2 },
        { new SingleNegativeValueNumberHexArgumentFormatter(1, 4, "{0:X4}", "FFFF", -1), "FFFF", -1 },
        { new SingleNegativeValueNumberHexArgumentFormatter(1, 4, "{0:X4}", "FFFF", -1), "0010", 16 },
        { new StringArgumentFormatter(1, 3), "ABC", "ABC" },
        { new StringEnumArgumentFormatter(1, 1, typeof(IntrusionDeviceType)), "%", IntrusionDeviceType.MGLSShockOnly },
        { new TimeStampArgumentFormatter(1, 12, "yyMMddHHmmss"), "240305143000", new DateTime(2024, 3, 5, 14, 30, 0) },
        { new ScheduleDateArgumentFormatter(1), "180305", new DateTime(2024, 3, 5) },
        { new ScheduleDateTimeArgumentFormatter(1), "1803050E1E", new DateTime(2024, 3, 5, 14, 30, 0) },
    };

    [Theory]
    [MemberData(nameof(Fields))]
    public void FormatterParsesFieldAndConvertsItBack(BasicArgumentFormatter formatter, string field, object value)
    {
        // GetSubstring cuts out the formatter's slice first, so Parse sees only its own
        // characters.
        var parsed = formatter.Parse(formatter.GetSubstring(field));

        Assert.Equal(value, parsed);
        Assert.Equal(field, formatter.Convert(parsed));
    }

    [Fact]
    public void StringFieldEndsAtItsDelimiter()
    {
        // A length of 0 together with a delimiter makes the field end at the semicolon.
        var formatter = new StringArgumentFormatter(1, 0, ';');

        Assert.Equal("1234", formatter.GetSubstring("1234;56"));
    }

    public class ZoneElement : ListElementBase
    {
        public int Id { get; set; }

        [StringEnumArgumentFormatter(1, 2, typeof(FamilyDeviceType))]
        public FamilyDeviceType Family { get; set; }

        [NumberHexArgumentFormatter(2, 2, "{0:X2}")]
        public int Zone { get; set; }
    }

    [Fact]
    public void ObjectListParsesElementsUpToTheEmptyChunkAndConvertsThemBack()
    {
        // Each four-character chunk holds a family and a hex zone. Parsing stops at 0000 and ids
        // count from 1, so 8503 and 0E10 give ids 1 and 2 with zones 3 and 16.
        var formatter = new ObjectListFormatter(1, 16, typeof(ZoneElement), 4, "0000", true, 1, nameof(ZoneElement.Id));

        var zones = Assert.IsType<List<ZoneElement>>(formatter.Parse("85030E1000008703"));

        Assert.Equal(new[] { (1, FamilyDeviceType.Siren, 3), (2, FamilyDeviceType.SecurityZone, 16) },
                     zones.Select(z => (z.Id, z.Family, z.Zone)));
        Assert.Equal("85030E10", formatter.Convert(zones));
        // Text holding only the two element chunks is expected to throw ArgumentException.
        Assert.Throws<ArgumentException>(() => formatter.Parse("85030E10"));
    }

    [Theory]
    [InlineData(PanelType.AdlExpress, ProtocolType.AdlDefault)]
    [InlineData(PanelType.Everguard, ProtocolType.Livewire)]
    [InlineData(PanelType.WeR, ProtocolType.WeR)]
    [InlineData(PanelType.Healthcare, ProtocolType.Default)]
    public void ConverterMapsPanelTypeToItsProtocol(PanelType panelType, ProtocolType protocolType)
    {
        Assert.Equal(protocolType, PanelTypeToProtocolTypeConverter.Convert(panelType));
    }
}
