/*
 * Loads a vendor's configuration policies from the JSON kept in ConfigurationPolicyTbl. It reaches
 * them through the policy ids on the vendor's service packages, or on the vendor row for the
 * password policy. Each target object is resolved from the container, or constructed, and then
 * filled in place by Json.NET's PopulateObject, so a property the JSON leaves out keeps whatever
 * value the object started with. Rules policies are gathered package by package into one vendor
 * object. User limitations come back as a list ordered by package code, and the password policy as
 * one object or null.
 */
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.PasswordPolicy;
using WeR.Infrastructure.Interfaces.Policies;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Settings.Adl;

namespace WeR.DataAccess
{
    /// <summary>
    /// Reads the JSON policies (ConfigurationPolicyTbl) that a vendor and its service packages name
    /// into the objects the container gives for them.
    /// </summary>
    public class ConfigurationPoliciesDataAccess : DataAccessBase, IConfigurationPoliciesDataAccess
    {
        /// <summary>
        /// Returns one vendor object with a rules policy for each of the vendor's packages that has
        /// a rules-policy row, since the inner join drops the others. A null servicePackageFilter
        /// keeps every package, while an empty list keeps none. For example, packages A and B with
        /// filter ["B"] yield only B's policy, because the filter is applied to each row after it
        /// is read.
        /// </summary>
        public IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter)
        {
            var policyForVendor = IocManager.Instance.Resolve<IAdlRulesPolicyForVendor>();
            policyForVendor.VendorId = vendorId;
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT ServicePackageTbl.PackageCode, ConfigurationPolicyTbl.Policy FROM ServicePackageTbl " +
                "INNER JOIN ConfigurationPolicyTbl ON ConfigurationPolicyTbl.PolicyId = ServicePackageTbl.RulesPolicyId " +
                "WHERE ServicePackageTbl.VendorId = @vendorId",
                ("@vendorId", vendorId));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var packageCode = reader.GetString(0);
                if (servicePackageFilter != null && !servicePackageFilter.Contains(packageCode))
                {
                    continue;
                }

                // The Policy column must hold a JSON object. Its Global section is poured into the
                // policy's existing Global object, and when that section is absent the object is
                // left untouched.
                var json = JObject.Parse(reader.GetString(1));
                var policy = IocManager.Instance.Resolve<IAdlRulesPolicy>();
                policy.ServicePackageCode = packageCode;
                if (json["Global"] != null)
                {
                    JsonConvert.PopulateObject(json["Global"].ToString(), policy.Global);
                }

                // A missing Rules section or RulesLimitations array falls back to an empty array,
                // which adds no limits. Each array element becomes its own freshly resolved limit
                // object.
                foreach (var limitJson in json["Rules"]?["RulesLimitations"] ?? new JArray())
                {
                    var limit = IocManager.Instance.Resolve<IAdlRulesLimitSpeciifcRuleQuantity>();
                    JsonConvert.PopulateObject(limitJson.ToString(), limit);
                    policy.Rules.RulesLimitations.Add(limit);
                }

                policyForVendor.AdlRulesPolicies.AddPolicy(policy);
            }

            reader.Close();
            return policyForVendor;
        }

        /// <summary>
        /// Builds one limitation per package that has a user policy, in package-code order. A NULL
        /// PanelServicePackage maps to None. Here the Policy column must be a JSON array, and each
        /// element becomes one limitation item.
        /// </summary>
        public List<IVendorConfigurationUsersLimitation> GetUserPoliciesForVendor(int vendorId)
        {
            var limitations = new List<IVendorConfigurationUsersLimitation>();
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT ServicePackageTbl.PackageCode, ServicePackageTbl.PanelServicePackage, ConfigurationPolicyTbl.Policy FROM ServicePackageTbl " +
                "INNER JOIN ConfigurationPolicyTbl ON ConfigurationPolicyTbl.PolicyId = ServicePackageTbl.UserPolicyId " +
                "WHERE ServicePackageTbl.VendorId = @vendorId ORDER BY ServicePackageTbl.PackageCode",
                ("@vendorId", vendorId));
            var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var limitation = IocManager.Instance.Resolve<IVendorConfigurationUsersLimitation>();
                limitation.ServicePackageCode = reader.GetString(0);
                limitation.PanelServicePackage = reader.IsDBNull(1) ? PanelServicePackages.None : (PanelServicePackages)reader.GetInt32(1);
                foreach (var itemJson in JArray.Parse(reader.GetString(2)))
                {
                    var item = IocManager.Instance.Resolve<IVendorConfigurationUsersLimitationItem>();
                    JsonConvert.PopulateObject(itemJson.ToString(), item);
                    limitation.UserLimitation.Add(item);
                }

                limitations.Add(limitation);
            }

            reader.Close();
            return limitations;
        }

        public IPasswordPolicy GetPasswordPolicyForVendor(int vendorId)
        {
            using var connection = OpenConnection();
            using var command = CreateCommand(connection,
                "SELECT ConfigurationPolicyTbl.Policy FROM VendorTbl " +
                "INNER JOIN ConfigurationPolicyTbl ON ConfigurationPolicyTbl.PolicyId = VendorTbl.PasswordPolicy " +
                "WHERE VendorTbl.VendorId = @vendorId",
                ("@vendorId", vendorId));
            // The as-cast gives null when there is no vendor row, no joined policy or a NULL
            // Policy. The caller then gets null rather than an empty policy.
            var json = command.ExecuteScalar() as string;
            if (json == null)
            {
                return null;
            }

            var passwordPolicy = new PasswordPolicy();
            JsonConvert.PopulateObject(json, passwordPolicy);
            return passwordPolicy;
        }
    }
}
