/*
 * Holds one choice for a charge description picker, with its default cost and cost type, and shows
 * its description as text.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

public class ChargeDescriptionOption(string description, double? defaultCost, string defaultCostType, bool isAdditional)
{
    public string Description { get; } = description;
    public double? DefaultCost { get; } = defaultCost;
    public string DefaultCostType { get; } = defaultCostType;
    public bool IsAdditional { get; } = isAdditional;

    public override string ToString() => Description;
}
