using ValueOf;

namespace CropRecordsPCL.GIS.SwatMaps;

//a number between 0 and 10
public class SwatZoneNumber :ValueOf<int,SwatZoneNumber>
{
}
