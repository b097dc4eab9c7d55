using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using LORRITOR.Zeus.Core.Model.Enums;

namespace Zeus.Tests;

/// <summary>
/// Data of the ADL tests, written into the database file that DatabaseTests points the connection
/// strings at (its class constructor runs once, first); numbers no other test uses keep the
/// tests' accounts, panels and vendors apart.
/// </summary>
internal static class AdlDatabase
{
    public const string RulesPolicy = """
        {"Global": {"MaxNumberOfRules": 3, "MaxNumberOfPeriods": 3, "MaxValueRuleDefinitionType": {"Basic": 4}, "MaxValuePeriodDefinitionType": {"Controlled": 1}},
         "Rules": {"RulesLimitations": [{"RuleType": "OutOfHome", "Value": 1}]}}
        """;

    private static int _lastNumber = 91000000;

    static AdlDatabase()
    {
        RuntimeHelpers.RunClassConstructor(typeof(DatabaseTests).TypeHandle);
    }

    public static int NextNumber()
    {
        return Interlocked.Increment(ref _lastNumber);
    }

    /// <summary> The first column of the first row, if any. </summary>
    public static object Execute(string commandText, params (string Name, object Value)[] parameters)
    {
        return Column(commandText, parameters).FirstOrDefault();
    }

    /// <summary> The first column of each row. </summary>
    public static List<object> Column(string commandText, params (string Name, object Value)[] parameters)
    {
        using var connection = new SqlConnection(Environment.GetEnvironmentVariable("ConnectionString"));
        connection.Open();
        using var command = new SqlCommand(commandText, connection);
        foreach (var parameter in parameters)
        {
            command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
        }

        var values = new List<object>();
        var reader = command.ExecuteReader();
        while (reader.Read())
        {
            values.Add(reader.GetValue(0));
        }

        reader.Close();
        return values;
    }

    /// <summary>
    /// A panel whose account has a service package of a new vendor, the package naming a rules
    /// policy.
    /// </summary>
    public static AdlTestPanel AddPanel(PanelServicePackages panelServicePackage = PanelServicePackages.Regular)
    {
        var vendorId = NextNumber();
        var account = NextNumber().ToString("D8");
        var packageCode = $"Package{vendorId}";
        Execute("INSERT INTO ConfigurationPolicyTbl (PolicyId, Policy) VALUES (@policyId, @policy)", ("@policyId", $"RulePolicy{vendorId}"), ("@policy", RulesPolicy));
        Execute("INSERT INTO ServicePackageTbl (VendorId, PackageCode, PanelServicePackage, RulesPolicyId) VALUES (@vendorId, @packageCode, @panelServicePackage, @policyId)",
            ("@vendorId", vendorId), ("@packageCode", packageCode), ("@panelServicePackage", (int)panelServicePackage), ("@policyId", $"RulePolicy{vendorId}"));
        var panelId = Convert.ToInt32(Execute("INSERT INTO CpTbl (Account, ControlPanelServicePackageId, VendorId, ServicePackageCode) VALUES (@account, @panelServicePackage, @vendorId, @packageCode); SELECT SCOPE_IDENTITY();",
            ("@account", account), ("@panelServicePackage", (int)panelServicePackage), ("@vendorId", vendorId), ("@packageCode", packageCode)));

        return new AdlTestPanel(account, panelId, vendorId, packageCode);
    }
}

internal record AdlTestPanel(string Account, int PanelId, int VendorId, string PackageCode);
