/*
 * Two plain data holders: a per-row conversion outcome that pairs a row view model with converted
 * and error flags, a destination path and a message, and a batch tally of converted and failed
 * counts.
 */
using System.Windows.Forms;
using CropRecordsWPF;
using System.Windows;

namespace DalbeZo.Views.MultiKMZExport
{
    class ConvertKMZResult
    {
        public MultiKMZExport_Row_View_ViewModel Row { get; set; }
        public bool Converted { get; set; } = false;
        public bool Errors { get; set; } = false;
        public string DestinationPath { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
    }

    public class ConvertGridsToKmzBatchResult
    {
        public int ConvertedCount { get; set; }
        public int FailedCount { get; set; }
    }
}
