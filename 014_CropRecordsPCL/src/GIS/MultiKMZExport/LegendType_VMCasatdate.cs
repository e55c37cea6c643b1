/*
 * Builds the five-annotation legend with a title of the form "Volumetric Water Content Jul 12",
 * read from the grid's filename. A static helper computes the title before the base constructor
 * runs. The base then appends the trimmed units in parentheses, because its standard-formatting
 * flag defaults to false.
 */
using System;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.MultiKMZExport;

/// <summary>
/// Legend for a VMC grid. FIles need to contain the month portion of date in the filename
/// </summary>
public class LegendType_VMCasatdate : LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations
{
    public LegendType_VMCasatdate(CreateLegendTypeArgs args) : base(args,
        CreateLegendTitle(args))
    {
    }

    private static string CreateLegendTitle(CreateLegendTypeArgs args)
    {
        // FileName must be non-null, since ToLower is called on it here and again inside the
        // helper.
        var (month, dateNumber) = calculateMonthAndDayFromFilename(args.FileName.ToLower());
        return "Volumetric Water Content " + month + " " + dateNumber;
    }

    private static (string month, string dateNumber) calculateMonthAndDayFromFilename(string fileName)
    {
        string monthString = string.Empty;
        var dateNumberString = string.Empty;
        // Only hyphen-delimited abbreviations match, checked from January onward. "-jul-" gives
        // "Jul", while "july" or "_jul_" matches nothing and throws.
        if (fileName.ToLower().Contains("-jan-"))
        {
            monthString = "Jan";
        }
        else if (fileName.ToLower().Contains("-feb-"))
        {
            monthString = "Feb";
        }
        else if (fileName.ToLower().Contains("-mar-"))
        {
            monthString = "Mar";
        }
        else if (fileName.ToLower().Contains("-apr-"))
        {
            monthString = "Apr";
        }
        else if (fileName.ToLower().Contains("-may-"))
        {
            monthString = "May";
        }
        else if (fileName.ToLower().Contains("-jun-"))
        {
            monthString = "Jun";
        }
        else if (fileName.ToLower().Contains("-jul-"))
        {
            monthString = "Jul";
        }
        else if (fileName.ToLower().Contains("-aug-"))
        {
            monthString = "Aug";
        }
        else if (fileName.ToLower().Contains("-sep-"))
        {
            monthString = "Sep";
        }
        else if (fileName.ToLower().Contains("-oct-"))
        {
            monthString = "Oct";
        }
        else if (fileName.ToLower().Contains("-nov-"))
        {
            monthString = "Nov";
        }
        else if (fileName.ToLower().Contains("-dec-"))
        {
            monthString = "Dec";
        }
        else
        {
            throw new Exception("Can't determine the month from the grid filename. You need to have something like '-Jul-' in the filename so the month can be determined.");
        }

        // The first capture of this pattern is the digits after a hyphen, so for "vmc-12-jul" the
        // day is "12".
        dateNumberString = SimpleRegex.firstGroupMatchJustLikeInPerl(fileName.ToLower(), @"\-(\d+)");
        return (monthString, dateNumberString);
    }
}
