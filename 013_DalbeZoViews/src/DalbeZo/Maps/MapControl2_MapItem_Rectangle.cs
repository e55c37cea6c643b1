/*
 * A map item that adds settable Width and Height and hands its viewport to the base class, with no
 * positioning logic of its own.
 */
using CropRecordsPCL.GIS;

namespace DalbeZo.Maps
{
    public class MapControl2_MapItem_Rectangle : MapControl2_MapItem
    {
        public double Width { get; set; }
        public double Height { get; set; }

        public MapControl2_MapItem_Rectangle(
            MapControl2_ViewPort viewPort
        ) : base(viewPort)
        {
        }
    }
}
