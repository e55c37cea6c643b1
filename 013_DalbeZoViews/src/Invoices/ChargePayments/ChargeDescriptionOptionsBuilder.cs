/*
 * Builds the charge description picker list for an invoice. The list starts with a fixed
 * "Additional" entry, followed by each other description that appears on the invoice's farm-level
 * or field-level charges, taken once each, compared without regard to case, and sorted
 * alphabetically. Each description's default cost and cost type are the most frequent (cost, type)
 * pair among its charges.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using System.Collections.Generic;
using System.Linq;
using DalbeZo.Views.Invoices.DataRows;

public static class ChargeDescriptionOptionsBuilder
{
    private const string SingleDropdownValue = "Single";
    private const string PerAcreDropdownValue = "PerAcre";

    public static List<ChargeDescriptionOption> Build(IInvoice_Invoice_ViewModel invoice)
    {
        var charges = new List<(string Description, double Cost, string CostTypeText)>();

        foreach (var farm in invoice.Farms)
        {
            foreach (var farmCharge in farm.ChargePayments)
                charges.Add((farmCharge.ChargeDescription, farmCharge.ChargeCost, MapCostType(farmCharge.ChargeCostTypeName)));

            foreach (var field in farm.Fields)
                foreach (var fieldCharge in field.ChargePayments)
                    charges.Add((fieldCharge.ChargeDescription, fieldCharge.ChargeCost, MapCostType(fieldCharge.ChargeCostTypeName)));
        }

        var options = new List<ChargeDescriptionOption>
        {
            new("Additional", null, null, true)
        };

        // Blank descriptions are dropped, and so is "Additional" in any casing, which keeps the
        // fixed first entry from appearing twice. Each group's key takes the casing of its first
        // occurrence.
        var grouped = charges
            .Where(c => !string.IsNullOrWhiteSpace(c.Description) && !c.Description.Equals("Additional", System.StringComparison.OrdinalIgnoreCase))
            .GroupBy(c => c.Description, System.StringComparer.OrdinalIgnoreCase)
            .OrderBy(g => g.Key, System.StringComparer.OrdinalIgnoreCase);

        foreach (var descriptionGroup in grouped)
        {
            // For example, Seed charges of 10/Single, 10/Single and 12/PerAcre give 10 and Single.
            // OrderByDescending is stable, so on a tie the pair seen first wins.
            var best = descriptionGroup
                .GroupBy(c => (c.Cost, c.CostTypeText))
                .OrderByDescending(g => g.Count())
                .First();

            options.Add(new ChargeDescriptionOption(descriptionGroup.Key, best.Key.Cost, best.Key.CostTypeText, false));
        }

        return options;
    }

    /// <summary>
    /// A null or blank name maps to Single. Any name containing "Acre" in any casing, such as "Per
    /// Acre", maps to PerAcre, and every other name maps to Single.
    /// </summary>
    private static string MapCostType(string? chargeCostTypeName)
    {
        if (string.IsNullOrWhiteSpace(chargeCostTypeName))
            return SingleDropdownValue;

        if (chargeCostTypeName.Contains("Acre", System.StringComparison.OrdinalIgnoreCase))
            return PerAcreDropdownValue;

        return SingleDropdownValue;
    }
}
