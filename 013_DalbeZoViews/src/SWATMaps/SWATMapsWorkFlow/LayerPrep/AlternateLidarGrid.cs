namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;

/// <summary>
/// Swaps between the two landform feature grid types.
/// </summary>
public class AlternateLidarGrid
{
    /// <summary>
    /// "LM Features" gives ("LM2 Features", "BRANELOR2.grd") and the reverse; any other input, including
    /// null, gives two empty strings.
    /// </summary>
    public static (string, string) GetTypesFormLandFormGridType (string landFormGridType)
    {
        if (landFormGridType == "LM Features")
        {
            return ("LM2 Features", "BRANELOR2.grd");
        }
        else if (landFormGridType == "LM2 Features")
        {
            return ("LM Features", "BRANELOR.grd");
        }

        return ("", "");
    }
}
