using System.Collections;

namespace CropRecordsPCL.WaterModel;

/// <summary>
/// The soil of every zone at one depth, indexed by zone number (1 to 10).
/// </summary>
public class HydrologyZoneSoilCompositionsAtDepth : IEnumerable<HydrologyZoneSoilComposition>
{
    private readonly SortedDictionary<int, HydrologyZoneSoilComposition> _byZone = new();

    public HydrologyZoneSoilComposition this[int zone] => _byZone[zone];

    public void Add(HydrologyZoneSoilComposition zoneSoilComposition) => _byZone[zoneSoilComposition.Zone] = zoneSoilComposition;

    public IEnumerator<HydrologyZoneSoilComposition> GetEnumerator() => _byZone.Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
