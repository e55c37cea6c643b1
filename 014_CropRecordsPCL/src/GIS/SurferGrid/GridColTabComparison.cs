/*
 * Decides whether two colour tables match by checking, in order, the stored distinct-colour count,
 * the four header bytes and then each colour position, stopping at the first difference.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTabComparison
{
    public static bool IsIdenticalTo(this GridColTab theGridColTab, GridColTab otherGridColTab)
    {
        // The stored NumberOfDistinctColors is compared as it stands, not recounted. Tables with
        // equal colours therefore still differ if only one of them was updated by
        // CountDistinctGridColors.
        if (otherGridColTab.NumberOfDistinctColors != theGridColTab.NumberOfDistinctColors)
        {
            return false;
        }

        if (theGridColTab.FirstFourBytes.Length != otherGridColTab.FirstFourBytes.Length)
        {
            return false;
        }

        for (int i = 0; i < otherGridColTab.FirstFourBytes.Length; i++)
        {
            if (otherGridColTab.FirstFourBytes[i] != theGridColTab.FirstFourBytes[i])
            {
                return false;
            }
        }

        // A null Colors list on either side throws here.
        if (theGridColTab.Colors.Count != otherGridColTab.Colors.Count)
        {
            return false;
        }

        for (int j = 0; j < theGridColTab.Colors.Count; j++)
        {
            var anotherColor = otherGridColTab.Colors[j];
            var theColor = theGridColTab.Colors[j];
            var theComparison = anotherColor.IsIdenticalTo(theColor);
            if (theComparison == false)
            {
                return false;
            }
        }

        return true;
    }
}
