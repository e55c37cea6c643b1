/*
 * Fixed table mapping each of the 255 colour indexes to a zone number. Every slot starts at zone
 * 0, and no member adds or removes slots, so Count stays 255.
 */
using System.Collections;
using ValueOf;

namespace CropRecordsPCL.GIS.SwatMaps;

public class SwatZones0to254: IEnumerable<SwatZoneNumber>
{
    private readonly List<SwatZoneNumber> _data = new();

    public SwatZones0to254()
    {
        for (int i = 0; i < 255; i++)
        {
            _data.Add(ValueOf<int, SwatZoneNumber>.From(0));
        }
    }

    /// <summary>
    /// Reads outside 0 to 254 return a zone of -1 instead of throwing. Writes are unchecked and
    /// throw from the list when out of range.
    /// </summary>
    public SwatZoneNumber this[int index]
    {
        get
        {
            if (index < 0)
            {
                return ValueOf<int, SwatZoneNumber>.From(-1);
            }
            if (index > 254)
            {
                return ValueOf<int, SwatZoneNumber>.From(-1);
            }
            return _data[index];
        }
        set => _data[index] = value;
    }

    public int Count => _data.Count;

    public IEnumerator<SwatZoneNumber> GetEnumerator()
    {
        return _data.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
