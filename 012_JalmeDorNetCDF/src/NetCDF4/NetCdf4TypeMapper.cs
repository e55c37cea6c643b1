/*
 * Translates an HDF5 datatype into the shared NetCDF data type enum. Integers map by byte size and
 * signedness, floats by size, and fixed and variable-length strings to String. Any other class or
 * size, or a variable-length type whose base is not a one-byte integer, throws
 * NotSupportedException.
 */
using PureHDF;
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// Maps HDF5 data types to NetCDF data types.
/// </summary>
internal static class NetCdf4TypeMapper
{
    public static NetCdfDataType Map(IH5DataType h5Type)
    {
        switch (h5Type.Class)
        {
            case H5DataTypeClass.FixedPoint:
                return MapFixedPoint(h5Type);

            case H5DataTypeClass.FloatingPoint:
                return MapFloatingPoint(h5Type);

            case H5DataTypeClass.String:
                return NetCdfDataType.String;

            // A variable-length sequence counts as a string only when its element type is a
            // one-byte integer; other variable-length types fall through to the default and throw.
            case H5DataTypeClass.VariableLength when IsVlenString(h5Type):
                return NetCdfDataType.String;

            default:
                throw new NotSupportedException(
                    $"HDF5 data type class '{h5Type.Class}' (size={h5Type.Size}) is not supported as a NetCDF data type.");
        }
    }

    private static NetCdfDataType MapFixedPoint(IH5DataType h5Type)
    {
        bool signed = h5Type.FixedPoint.IsSigned;
        // For example, a 2-byte unsigned integer maps to UShort and an 8-byte signed one to Int64.
        return h5Type.Size switch
        {
            1 => signed ? NetCdfDataType.Byte : NetCdfDataType.UByte,
            2 => signed ? NetCdfDataType.Short : NetCdfDataType.UShort,
            4 => signed ? NetCdfDataType.Int : NetCdfDataType.UInt,
            8 => signed ? NetCdfDataType.Int64 : NetCdfDataType.UInt64,
            _ => throw new NotSupportedException($"Unsupported fixed-point size: {h5Type.Size}")
        };
    }

    private static NetCdfDataType MapFloatingPoint(IH5DataType h5Type)
    {
        return h5Type.Size switch
        {
            4 => NetCdfDataType.Float,
            8 => NetCdfDataType.Double,
            _ => throw new NotSupportedException($"Unsupported floating-point size: {h5Type.Size}")
        };
    }

    private static bool IsVlenString(IH5DataType h5Type)
    {
        if (h5Type.Class != H5DataTypeClass.VariableLength)
        {
            return false;
        }

        var baseType = h5Type.VariableLength.BaseType;
        return baseType.Class == H5DataTypeClass.FixedPoint && baseType.Size == 1;
    }
}
