/*
 * Holds one map layer's type tag, title, bounds, sort name, identifier, links and optional raw
 * bytes as a plain settable data object.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2;

public class JDMapLayer
{
    public string? AtType { get; set; }
    public string? Title { get; set; }
    public JSONMapLayerExtentWithAtTypeResponse? Extent { get; set; }
    public string? SortName { get; set; }
    public string? Id { get; set; }
    public List<JSONResponseLink>? Links { get; set; }
    public byte[]? ByteArray { get; set; }

    /// <summary>
    /// Sets each text property to an UNDEFINED marker and creates an empty extent and link list, so
    /// ByteArray is the only property that starts null.
    /// </summary>
    public JDMapLayer()
    {
        AtType = "UNDEFINED_ATTYPE";
        Title = "UNDEFINED_TITLE";
        Extent = new JSONMapLayerExtentWithAtTypeResponse();
        SortName = "UNDEFINED_SORTNAME";
        Id = "UNDEFINED_ID";
        Links = [];
    }
}
