/*
 * Wraps one operation date with display strings for it and the list of activity timestamps that
 * fall under it.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexOperationDate
{
    public DateTime Date { get; }
    /// <summary>
    /// The formats take month abbreviations from the current culture.
    /// </summary>
    public string Day => Date.ToString("MMM d");
    public string FullDate => Date.ToString("yyyy MMM d");
    public string Month => Date.ToString("MMM");
    public string Year => Date.Year.ToString();

    public List<DateTime> ActivityDates { get; }

    public bool IsSelected { get; set; }

    public ElnoRexOperationDate(DateTime date, List<DateTime> activityDates)
    {
        Date = date;
        // The caller's list is stored as is, so later changes to it show up here.
        ActivityDates = activityDates;
        IsSelected = false;
    }
}
