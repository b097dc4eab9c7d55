/*
 * Checks the parser and alert handler data-access classes against one database. The tests insert
 * panels and read them back, write alert state rows, find a stored event again from a retry
 * message, and read activity that the parser wrote through the alert handler class. Each test uses
 * its own account numbers, so tests sharing the file do not read each other's rows.
 */
using BL.PanelDetections.ParsingMessageConsumer;
using Xunit;

namespace Zeus.Tests;

public class DatabaseTests
{
    // ParserDbCls and AlertHdlrDbCls read their connection strings from the environment (AlertHdlrDbCls
    // once, into a static field), so all tests here share one new database file.
    static DatabaseTests()
    {
        // A new file name per process keeps each run from seeing rows left by earlier runs.
        var connectionString = $"Data Source={Path.Combine(Path.GetTempPath(), $"zeus-{Guid.NewGuid():N}.db")}";
        Environment.SetEnvironmentVariable("ConnectionString", connectionString);
        Environment.SetEnvironmentVariable("DBConnectionString", connectionString);
    }

    [Fact]
    public void InsertsPanelAndReadsBackItsId()
    {
        var db = new ParserDbCls(true);
        // Insert returns the value of the named CpId column of the new row. The versions go in as
        // quoted text and come back as numbers through getMinor.
        var cpId = db.Insert("CpTbl", "Account, MajorSoftwareVersion, MinorSoftwareVersion, MicroSoftwareVersion,ControlPanelServicePackageId", "'00A10001','2','7','13',5", "CpId");
        var info = db.GetInfo("CpTbl", "CpId, MajorSoftwareVersion, MinorSoftwareVersion, MicroSoftwareVersion", "Account = '00A10001'");
        db.DbClose();

        Assert.NotEqual(0, cpId);
        Assert.Equal(cpId, info.getId());
        Assert.Equal(7, info.getMinor());
    }

    [Fact]
    public void InsertAlertWritesAlertStateRow()
    {
        var db = new ParserDbCls(true);
        var cpId = db.Insert("CpTbl", "Account,ControlPanelServicePackageId", "'00A10002',5", "CpId");

        // The test expects a return value of 0 and a row carrying the given type, time, text and
        // parameter; column 1 is selected but not checked.
        var result = db.InsertAlert(cpId, new DateTime(2024, 3, 1, 8, 30, 0), 3, 3, "Surveillance", "42", "", "");

        var reader = db.SelectData("ActvtAlrtStsTbl", "iAlertTypeId, iAlertStstus, dStatusDateTime, sAlrt, sPrm1", "iCpId = " + cpId, "");
        Assert.Equal(0, result);
        Assert.True(reader.Read());
        Assert.Equal(3, reader.GetInt32(0));
        Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), reader.GetDateTime(2));
        Assert.Equal("Surveillance", reader.GetString(3));
        Assert.Equal("42", reader.GetString(4));
        reader.Close();
        db.DbClose();
    }

    // Header up to index 39, then the protocol type at 40 (E first sent, R retried); the last five
    // characters differ between sendings.
    [Theory]
    [InlineData("EHCP0651201010A3000123456001240301083000R#1ALA0010000000!D3E4F", true)]
    [InlineData("EHCP0651201010A3000123456001240301083000R#1ALA0020000000!D3E4F", false)]
    public void SpIsEventExistsFindsStoredEventOfRetry(string retryMessage, bool expected)
    {
        var db = new ParserDbCls(true);
        var panelUtcTime = new DateTime(2024, 3, 1, 6, 30, 0);
        // Both theory cases share the database, so only the case that runs first inserts the panel
        // and its stored E message.
        if (db.GetId("CpTbl", "CpId", "Account = '00123456'") == 0)
        {
            var cpId = db.Insert("CpTbl", "Account,ControlPanelServicePackageId", "'00123456',5", "CpId");
            db.Insert("AlertRtProcTbl", "iCpId, originalMsg, panelUtcTime", $"{cpId}, 'EHCP0651201010A3000123456001240301083000E#1ALA0010000000!A1B2C', '2024-03-01 06:30:00'", "iCpId");
        }
        db.DbClose();

        // The first retry matches the stored message except at index 40 and in the last five
        // characters, so it is found. The second also differs in ALA002 against ALA001, so it is
        // not.
        Assert.Equal(expected, new ParserDbCls(false).IsEventAlreadyExists("00123456", panelUtcTime, retryMessage));
    }

    [Fact]
    public void AlertHandlerReadsLatestDoorActivityWrittenByParser()
    {
        var parserDb = new ParserDbCls(true);
        var cpId = parserDb.Insert("CpTbl", "Account,ControlPanelServicePackageId", "'00A10004',5", "CpId");
        parserDb.InsertActivity(cpId, new DateTime(2024, 3, 1, 7, 0, 0), 2, 1, 0, 0, new DateTime(2024, 3, 1, 7, 5, 0), 5.0);
        parserDb.InsertActivity(cpId, new DateTime(2024, 3, 1, 9, 0, 0), 2, 1, 0, 0, new DateTime(2024, 3, 1, 9, 5, 0), 5.0);
        parserDb.DbClose();

        using var db = new AlertHdlrDbCls();
        // TOP 1 with the ORDER BY inside the condition picks the latest row before 08:00 out of
        // the 07:00 and 09:00 rows, which is 07:00.
        var latestBeforeEight = db.GetDateTime("[ActvtTbl]", "TOP 1 [DateTime]", "[CpId]=" + cpId + " AND [ActvtDevId]=2 AND [DateTime]<'2024-03-01 08:00:00' ORDER BY [DateTime] DESC");

        Assert.Equal(new DateTime(2024, 3, 1, 7, 0, 0), latestBeforeEight);
    }
}
