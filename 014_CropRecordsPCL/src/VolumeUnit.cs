/*
 * Gives each volume unit a fixed factor to every other volume unit, and ConvertTo applies it to
 * the Volume's value. ConvertTo reads only the value and treats it as already in the unit it is
 * called on; QuantityManager ensures this by calling the quantity's own unit. A target unit
 * without a factor gets zero, and every call returns a new Volume.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL;

public class GallonsIMP : VolumeUnit
{

    public GallonsIMP()
    {
        Metric = true;
        Name = "gal IMP";
    }

    public override Quantity ConvertTo(Volume volume, VolumeUnit newVolumeUnit)
    {
        double newValue;
        // Example: 1 gal IMP converted to gal US gives 1.20095.
        if (newVolumeUnit is Litres)
            newValue = volume.Value * UnitConversion.L_PER_IMP_GAL;
        else if (newVolumeUnit is GallonsIMP)
            newValue = volume.Value;
        else if (newVolumeUnit is GallonsUS)
            newValue = volume.Value * 1.20095;
        else
            newValue = 0;

        return new Volume(newVolumeUnit, newValue);
    }


}

public class GallonsUS : VolumeUnit
{
    public GallonsUS()
    {
        Metric = false;
        Name = "gal US";
    }

    public override Quantity ConvertTo(Volume volume, VolumeUnit newVolumeUnit)
    {
        double newValue;
        // 10 gal US converted to gal IMP gives 8.32674.
        if (newVolumeUnit is Litres)
            newValue = volume.Value * UnitConversion.LPerGalUs;
        else if (newVolumeUnit is GallonsIMP)
            newValue = volume.Value * 0.832674;
        else if (newVolumeUnit is GallonsUS)
            newValue = volume.Value;
        else
            newValue = 0;
        return new Volume(newVolumeUnit, newValue);
    }
}

public class Litres : VolumeUnit
{
    public Litres()
    {
        Metric = true;
        Name = "L";
    }

    public override Quantity ConvertTo(Volume volume, VolumeUnit newVolumeUnit)
    {
        double newValue;
        // 10 L gives 2.19969 gal IMP or 2.64172 gal US.
        if (newVolumeUnit is Litres)
            newValue = volume.Value;
        else if (newVolumeUnit is GallonsIMP)
            newValue = volume.Value * 0.219969;
        else if (newVolumeUnit is GallonsUS)
            newValue = volume.Value * 0.264172;
        else
            newValue = 0;
        return new Volume(newVolumeUnit, newValue);
    }
}

public class UnknownVolumeUnit : VolumeUnit
{
    public UnknownVolumeUnit()
    {
        Metric = false;
        Name = "Unknown";
    }

    public override Quantity ConvertTo(Volume weight, VolumeUnit newVolumeUnit)
    {
        // Converting from the unknown unit always yields zero in the target unit, unlike
        // UnknownWeightUnit, which keeps the value.
        return new Volume(newVolumeUnit, 0);
    }
}
