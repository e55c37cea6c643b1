/*
 * Weight is the Quantity for weight units; its QuantityUnit is Unit, which starts as an unknown
 * weight unit, and adding converts the other amount into this weight's unit.
 */
namespace CropRecordsPCL;

/// <summary>
/// POCO
/// </summary>
public class Weight : Quantity
{
    public override QuantityUnit QuantityUnit => Unit;

    public WeightUnit Unit { get; set; } = new UnknownWeightUnit();
    
    public Weight()
    {
    }

    public Weight(WeightUnit unit)
    {
        Unit = unit;
    }

    public Weight(WeightUnit unit, double weight)
    {
        Unit = unit;
        Value = weight;
    }

    public override Quantity Add(Quantity otherQuantity)
    {
        var rtn = Clone();
        // Anything without a weight throws here; 2 lb plus 1 kg gives 4.2046226218 lb, returned as
        // a new Weight.
        var otherWeight = (Weight)otherQuantity.GetWeight().ConvertToNewUnits(Unit);
        rtn.Value += otherWeight.Value;
        return rtn;
    }

    public override Weight GetWeight()
    {
        // Returns this same object, so changes to the result change this weight too.
        return this;
    }

    public override Quantity Clone()
    {
        return new Weight()
        {
            Unit = Unit,
            Value = Value,
        };
    }
}

/// <summary>
/// Serialisation, create an immutable Class WeightUnit, cant use struct due to static factory method.
/// </summary>
public abstract class WeightUnit : QuantityUnit
{
    public bool Metric { get; protected set; }
    public string Name { get; protected set; } = "Unknown";
    /// <summary>
    /// Defaults to ordinary product.
    /// </summary>
    public QuantityOf QuantityOf { get; set; } = new QuantityOfProduct();
    public abstract Quantity ConvertTo(Weight weight, WeightUnit newWeightUnit);
}
