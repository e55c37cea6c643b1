/*
 * Exposes an HDF5 dataset as a NetCDF variable. The caller supplies the name, dimensions and
 * attributes, while type, shape and rank are read from the dataset on each request. Reads go
 * straight to PureHDF, either for the whole dataset or for a hyperslab built from origin, shape
 * and an optional stride.
 */
using PureHDF;
using PureHDF.Selections;
using JalmeDor.NetCDF.Model;

namespace JalmeDor.NetCDF.NetCDF4;

/// <summary>
/// A variable backed by a PureHDF dataset.
/// </summary>
internal sealed class NetCdf4Variable : INetCdfVariable
{
    private readonly IH5Dataset _dataset;
    private readonly IReadOnlyList<INetCdfDimension> _dimensions;
    private readonly IReadOnlyDictionary<string, INetCdfAttribute> _attributes;

    public NetCdf4Variable(
        IH5Dataset dataset,
        string name,
        IReadOnlyList<INetCdfDimension> dimensions,
        IReadOnlyDictionary<string, INetCdfAttribute> attributes)
    {
        _dataset = dataset;
        Name = name;
        _dimensions = dimensions;
        _attributes = attributes;
    }

    public string Name { get; }

    /// <summary>
    /// The type is mapped on every access, so an unsupported HDF5 type throws here rather than at
    /// construction.
    /// </summary>
    public NetCdfDataType DataType => NetCdf4TypeMapper.Map(_dataset.Type);

    public IReadOnlyList<INetCdfDimension> Dimensions => _dimensions;

    public IReadOnlyList<long> Shape
    {
        get
        {
            var space = _dataset.Space;
            if (space.Type == H5DataspaceType.Scalar)
            {
                return Array.Empty<long>();
            }

            return space.Dimensions.Select(d => (long)d).ToList();
        }
    }

    public int Rank => _dataset.Space.Rank;

    public IReadOnlyDictionary<string, INetCdfAttribute> Attributes => _attributes;

    /// <summary>
    /// Read the entire variable into a flat array in row-major order.
    /// </summary>
    public T[] Read<T>()
    {
        return _dataset.Read<T[]>();
    }

    /// <summary>
    /// Read a hyperslab selection from this variable.
    /// </summary>
    public T[] Read<T>(long[] origin, long[] shape)
    {
        // Passing null rather than a stride of ones selects the two-array hyperslab constructor
        // below.
        return Read<T>(origin, shape, null);
    }

    /// <summary>
    /// Read a hyperslab selection with optional stride.
    /// </summary>
    public T[] Read<T>(long[] origin, long[] shape, long[]? stride)
    {
        // Rank is taken from origin, so shape and stride must have at least that many entries.
        int rank = origin.Length;

        var ulongOrigin = new ulong[rank];
        var ulongShape = new ulong[rank];
        for (int i = 0; i < rank; i++)
        {
            ulongOrigin[i] = (ulong)origin[i];
            ulongShape[i] = (ulong)shape[i];
        }

        Selection selection;
        if (stride != null)
        {
            // With a stride, each dimension becomes shape[i] blocks of size 1 spaced stride[i]
            // apart; for example origin 2, stride 3 and shape 3 select indices 2, 5 and 8.
            var ulongStride = new ulong[rank];
            var ulongBlockCount = new ulong[rank];
            for (int i = 0; i < rank; i++)
            {
                ulongStride[i] = (ulong)stride[i];
                ulongBlockCount[i] = (ulong)shape[i];
            }
            var ulongBlockSize = new ulong[rank];
            Array.Fill(ulongBlockSize, 1UL);
            selection = new HyperslabSelection(rank, ulongOrigin, ulongStride, ulongBlockCount, ulongBlockSize);
        }
        else
        {
            selection = new HyperslabSelection(rank, ulongOrigin, ulongShape);
        }

        return _dataset.Read<T[]>(fileSelection: selection);
    }
}
