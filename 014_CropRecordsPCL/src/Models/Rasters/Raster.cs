/*
 * Stores a two-dimensional grid of cells in one flat row-major array and provides coordinate
 * access, filling, enumeration and value equality. Cell (x, y) lives at index y * Width + x. The
 * indexer, CoordToIndex and IndexToCoord all use that same mapping.
 */
using System.Collections;

namespace CropRecordsPCL.Models.Rasters;

public class Raster<TCell> : IEnumerable<TCell>, IEquatable<Raster<TCell>>
{
	public int Width { get; }
	public int Height { get; }
	/// <summary>
	/// Row-major: with Width 4, cell (1, 2) sits at index 2 * 4 + 1 = 9.
	/// </summary>
	public TCell[] Cells { get; }

	/// <summary>
	/// Computed from the dimensions, not read from Cells.Length.
	/// </summary>
	public int Length => Width * Height;

	public Raster(int width, int height)
	{
		Cells = new TCell[width * height];
		Width = width;
		Height = height;
	}

	public Raster(TCell[] cells, int width, int height)
	{
		// Clones the input, so later changes to the caller's array do not reach the raster.
		Cells = (TCell[]) cells.Clone();
		Width = width;
		Height = height;
	}

	public Raster(TCell[,] cells, int width, int height)
	{
		Width = width;
		Height = height;
		Cells = new TCell[width * height];
		for (var y = 0; y < height; y++)
			for (var x = 0; x < width; x++)
				Cells[y * width + x] = cells[y, x];
	}

	public Raster<TCell> Clone()
	{
		return new Raster<TCell>((TCell[]) Cells.Clone(), Width, Height);
	}

	/// <summary>
	/// Bounds are checked against Width and Height on both get and set, so an x past the row end
	/// throws instead of wrapping into the next row.
	/// </summary>
	public TCell this[int x, int y]
	{
		get
		{
			if (!InBounds(x, y))
				throw new IndexOutOfRangeException();

			return Cells[y * Width + x];
		}
		set
		{
			if (!InBounds(x, y))
				throw new IndexOutOfRangeException();

			Cells[y * Width + x] = value;
		}
	}
    
	public bool InBounds(int x, int y)
	{
		return x >= 0 && x < Width && y >= 0 && y < Height;
	}

	public void Fill(TCell value)
	{
		for (var i = 0; i < Cells.Length; i++)
			Cells[i] = value;
	}

	public (int x, int y) IndexToCoord(int index)
	{
		// Inverse of CoordToIndex: index 9 with Width 4 gives (1, 2). Neither method checks
		// bounds, and a Width of 0 makes this divide by zero.
		return (index % Width, index / Width);
	}

	public int CoordToIndex(int x, int y)
	{
		return y * Width + x;
	}

	public IEnumerator<TCell> GetEnumerator()
	{
		return ((IEnumerable<TCell>) Cells).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    
    /// <summary>
    /// Compares two rasters element-wise.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return Equals(obj as Raster<TCell>);
    }
    
    /// <summary>
    /// Compares two rasters element-wise.
    /// </summary>
    public bool Equals(Raster<TCell>? other)
    {
        if (ReferenceEquals(this, other))
	        return true;
        
        if (other is null)
	        return false;
        
        if (Width != other.Width || Height != other.Height)
	        return false;

        // Cells are compared in order using TCell's default equality.
        return Cells.SequenceEqual(other.Cells);
    }
    
    public override int GetHashCode() 
    { 
        // Hashes both dimensions and every cell, so the cost grows with the cell count; null cells
        // contribute 0.
        var hash = HashCode.Combine(Width, Height); 
        foreach (var cell in Cells) 
            hash = HashCode.Combine(hash, cell?.GetHashCode() ?? 0); 
        return hash; 
    }
    
    /// <summary>
    /// The static object.Equals handles null on either side before calling the instance Equals.
    /// </summary>
    public static bool operator ==(Raster<TCell>? left, Raster<TCell>? right) => Equals(left, right);
    public static bool operator !=(Raster<TCell>? left, Raster<TCell>? right) => !Equals(left, right);
}
