/*
 * Fixed table of 255 target yields, one per colour index 0 to 254, all starting at 0.
 */
using System.Collections;

namespace CropRecordsPCL.GIS.SwatMaps;

public class TargetYield0to254: IEnumerable<double>
{
    private readonly List<double> _data = new();

    public TargetYield0to254()
    {
        for (int i = 0; i < 255; i++)
        {
            _data.Add(0);
        }
    }

    /// <summary>
    /// Reads outside 0 to 254 return -1 instead of throwing. Writes are unchecked and throw from
    /// the list when out of range.
    /// </summary>
    public double this[int index]
    {
        get
        {
            if (index < 0)
            {
                return -1;
            }
            if (index > 254)
            {
                return -1;
            }
            return _data[index];
        }
        set => _data[index] = value;
    }

    public int Count => _data.Count;

    public IEnumerator<double> GetEnumerator()
    {
        return _data.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
