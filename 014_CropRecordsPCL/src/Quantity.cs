/*
 * Base for an amount stored as a double Value plus a unit; subclasses supply adding, weight
 * conversion and cloning, and scaling by a percentage builds on Clone.
 */
namespace CropRecordsPCL;

public abstract class Quantity
{
    public double Value { get; set; }

    public abstract Quantity Add(Quantity otherQuantity);

    public virtual QuantityUnit QuantityUnit { get; }

    public abstract Weight GetWeight();

    public abstract Quantity Clone();

    /// <summary>
    /// Constructor needed for serialization.
    /// </summary>
    public Quantity()
    {
    }

    public Quantity(QuantityUnit quantityUnit)
    {
        QuantityUnit = quantityUnit;
    }

    /// <summary>
    /// Scales a copy and leaves the operand untouched: 200 with a Percentage of 25 gives 50.
    /// </summary>
    public static Quantity operator *(Quantity quantity1, Percentage percentage)
    {
        var rtn = quantity1.Clone();
        rtn.Value = rtn.Value * percentage.Value / 100;
        return rtn;
    }
}
