/*
 * Groups soil-test charge groups into per-package totals by counting packages and summing GPS
 * acres. The public method passes each charge group to a filter that skips groups with no
 * soil-test charge or with empty notes. Groups that pass go to a lookup that finds or creates a
 * total keyed by package name, depth count and area unit. Totals build up in PackageTotals across
 * calls, so calling again adds onto earlier results unless the list is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports;

public class InvoiceReportSoilTestPackageTotaller
{
    /// <summary>
    /// This function adds the acres from charge groups with package notes - to the appropriate total package needed
    /// </summary>
    public void AddInvoiceReportChargeGroups(List<InvoiceReportChargeGroup> chargeGroups)
    {
        chargeGroups.ForEach(chargeGroup => { AddInvoiceReportChargeGroup(chargeGroup); });
    }

    private void AddInvoiceReportChargeGroup(InvoiceReportChargeGroup chargeGroup)
    {
        // A group with neither soil-test charge type adds nothing, and a group with several
        // soil-test charges still counts as one package.
        if (!chargeGroup.Charges.Any(t =>
                t.ChargeType.ChargeTypeName == "Soil Tests" || t.ChargeType.ChargeTypeName == "New Field Soil Tests"))
            return;

        string packageName = chargeGroup.Notes;
        string numberOfDepths = chargeGroup.NumberOfDepths;
        double acresGPS = chargeGroup.AcresGPS;
        string acresUnit = chargeGroup.AreaUnit;
        // Empty notes mean the group names no package, so it is left out of the totals.
        if (packageName == "") return;

        AddOrIncrementTotals(packageName, numberOfDepths, acresGPS, acresUnit);
    }

    private void AddOrIncrementTotals(string packageName, string numberOfDepths, double acres, string acresUnit)
    {
        // Two groups with notes "A", the same depths and unit, and acres 10 and 15 give one total
        // with PackageCount 2 and TotalAcres 25; a different unit or depth count starts a separate
        // total.
        var packageTotal = PackageTotals.FirstOrDefault(t => t.PackageName == packageName &&
                                                             t.AcresUnit == acresUnit &&
                                                             t.NumberOfDepths == numberOfDepths);
        if (packageTotal == null)
            PackageTotals.Add(new InvoiceReportSoilTestPackageTotal
            {
                PackageName = packageName,
                NumberOfDepths = numberOfDepths,
                TotalAcres = acres,
                PackageCount = 1,
                AcresUnit = acresUnit
            });
        else
        {
            packageTotal.PackageCount += 1;
            packageTotal.TotalAcres += acres;
        }
    }

    public List<InvoiceReportSoilTestPackageTotal> PackageTotals { get; set; } =
        new List<InvoiceReportSoilTestPackageTotal>();
}

public class InvoiceReportSoilTestPackageTotal
{
    public string PackageName { get; set; } = "";
    public string NumberOfDepths { get; set; } = "";
    public long PackageCount { get; set; }
    public double TotalAcres { get; set; }
    public string AcresUnit { get; set; } = "";
}
