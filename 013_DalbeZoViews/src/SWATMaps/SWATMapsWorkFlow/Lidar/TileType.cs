/*
 * Names the tile kinds: Lidar, DEM, DSM and UNKNOWN.
 */
using System.Buffers.Binary;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Lidar;

public enum TileType
{
    Lidar,
    DEM,
    DSM,
    UNKNOWN
}
