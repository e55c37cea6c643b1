/*
 * Holds S values in a 10-zone by 4-layer grid behind a 1-based indexer. Equality compares cells
 * within a small tolerance. A printer extension writes the grid one zone per line.
 */
using System.Text;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel.ProbeVMC;

public class SFactorCollection
{
    private double[,] _sFactorArray = new double[10,4];
    private const double Tolerance = 0.0001;
    public SFactorCollection()
    {
    }
    /// <summary>
    /// The array is stored by reference, not copied, so later changes to the caller's array show
    /// through here.
    /// </summary>
    public SFactorCollection(double[,] sFactorArray)
    {
        var (zones, layers) = sFactorArray.DimensionsOfThisArray();
        if (zones != 10 || layers != 4)
        {
            throw new Exception("sFactoryArray must be size 10,4");
        }

        _sFactorArray = sFactorArray;
    }

    /// <summary>
    /// Indices are 1-based. Out-of-range reads return NaN, and out-of-range writes are silently
    /// dropped.
    /// </summary>
    public double this[int zone, int layernum]
    {
        get
        {
            if (zone < 1) return double.NaN;
            if (zone > 10) return double.NaN;
            if (layernum < 1) return double.NaN;
            if (layernum > 4) return double.NaN;

            return _sFactorArray[zone - 1, layernum - 1];
        }
        set
        {
            if (zone < 1) return;
            if (zone > 10) return;
            if (layernum < 1) return;
            if (layernum > 4) return;

            _sFactorArray[zone - 1, layernum - 1] = value;
        }
    }

    /// <summary>
    /// Collections are equal when every one of the 40 cells differs by at most 0.0001.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null || obj.GetType() != GetType()) return false;

        var otherSFactorCollection = (SFactorCollection)obj;

        for (var zone = 0; zone < 10; zone++)
        {
            for (var layerNum = 0; layerNum < 4; layerNum++)
            {
                if (Math.Abs(_sFactorArray[zone, layerNum] - otherSFactorCollection._sFactorArray[zone, layerNum]) > Tolerance)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        
        var curArray = _sFactorArray;
        var upperBound0 = curArray.GetUpperBound(0);
        var upperBound1 = curArray.GetUpperBound(1);
        for (var i = curArray.GetLowerBound(0); i <= upperBound0; i++)
        {
            for (var j = curArray.GetLowerBound(1); j <= upperBound1; j++)
            {
                var curSValue = curArray[i, j];
                hash.Add(curSValue);
            }
        }

        return hash.ToHashCode();
    }
}

public static class SFactorCollectionPrinter
{
    /// <summary>
    /// Each zone becomes one bracketed line with layers 1 to 4 in order, each followed by a space.
    /// </summary>
    public static string ToPrintableString(this SFactorCollection sFactorCollection)
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("S Factor Collection");
        for (var zone = 1; zone <= 10; zone++)
        {
            stringBuilder.Append("[");
            for (var layer = 1; layer <= 4; layer++)
            {
                stringBuilder.Append(sFactorCollection[zone, layer]);
                stringBuilder.Append(" ");
            }
            stringBuilder.Append("]");
            stringBuilder.AppendLine();
        }
        return stringBuilder.ToString();
    }
}
