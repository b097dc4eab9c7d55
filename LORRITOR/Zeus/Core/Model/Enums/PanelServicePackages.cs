/*
 * Panel service package codes, some aliased to shared numbers, plus a string extension that parses
 * a code by name or number, ignoring case.
 */
using System;

namespace LORRITOR.Zeus.Core.Model.Enums
{
    public enum PanelServicePackages
    {
        Pro = 7,
        Family = 8,
        Pers = 9,
        Virtual = 81,
        None = 0,
        Regular = 10,
        Commercial = 11,
        CommercialPremium = 12,
        // The vendor defaults give Security the Pro rules policy and Health the Family one.
        Security = Pro,
        Health = Family,
        TrialAndDemo = 13,
        WeGuard2 = 30,
        NewHttp = 31,
        LocalHistoryNewHttp = 32,
        VisionPanel = 20
    }

    public static class PanelServicePackagesExt
    {
        public static PanelServicePackages PanelServicePackagesFromString(this string panelServicePackageCode)
        {
            // A failed parse, including on null, leaves the out value at 0, so None is returned;
            // "family" gives Family and "81" gives Virtual.
            Enum.TryParse(panelServicePackageCode, true, out PanelServicePackages panelServicePackages);
            return panelServicePackages;
        }
    }
}
