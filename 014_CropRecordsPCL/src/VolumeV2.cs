/*
 * Volume is the Quantity for volume units: QuantityUnit reports its Unit, which starts unknown. It
 * can't be added or asked for a weight directly, because both throw NotSupportedException, so
 * Weight.Add with a Volume argument fails. ConvertToWeight is the route from volume to weight.
 */
namespace CropRecordsPCL;

/// <summary>
/// POCO
/// </summary>
 public class Volume : Quantity
{
    public override QuantityUnit QuantityUnit => Unit;

    public VolumeUnit Unit { get; set; } = new UnknownVolumeUnit();

    public Volume()
    {
    }

    public Volume(VolumeUnit unit)
    {
        Unit = unit;
    }

    public Volume(VolumeUnit unit, double volume)
    {
        Unit = unit;
        Value = volume;
    }

    public override Quantity Add(Quantity otherQuantity)
    {
        throw new System.NotSupportedException();
    }

    public override Weight GetWeight()
    {
        throw new System.NotSupportedException();
    }

    public override Quantity Clone()
    {
        // The copy shares the unit instance.
        return new Volume()
        {
            Unit = Unit,
            Value = Value,
        };
    }

    public Weight ConvertToWeight(WeightUnit newWeightUnit, double lbsPerImperialGallon)
    {
        // Density is given per imperial gallon, so the volume is restated in gal IMP first: 10 L
        // at 10 lbs per gallon gives 2.19969 gal and 21.9969 lb before the final unit change; an
        // unknown volume unit gives zero.
        var imperialVolume = QuantityManager.ConvertToNewUnits(this, new GallonsIMP()) as Volume;
        var lbWeight = (QuantityManager.ConvertToNewUnits(new Weight(new Lbs(), imperialVolume.Value * lbsPerImperialGallon), newWeightUnit) as Weight);
        return lbWeight;
    }
}

/// <summary>
/// Serialisation, create an immutable Class VolumeUnit, cant use struct due to static factory method.
/// </summary>
public abstract class VolumeUnit : QuantityUnit
{
    public bool Metric { get; protected set; }
    public string Name { get; protected set; } = "Unknown";
    public QuantityOf QuantityOf { get; set; } = new QuantityOfProduct();
    public abstract Quantity ConvertTo(Volume volume, VolumeUnit newVolumeUnit);

    protected VolumeUnit()
    {
    }
}
