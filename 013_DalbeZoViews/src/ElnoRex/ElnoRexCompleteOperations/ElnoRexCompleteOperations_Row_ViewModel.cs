/*
 * Turns a group of server operation records that share an operation date and field into one
 * display row. The group key gives the date and field id, the first record gives the farm, field
 * and company details, and the counts and error flag are combined across every record in the
 * group.
 */
using System;
using System.Linq;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL;
using CropRecordsWPF;


namespace DalbeZo.Views.ElnoRex.ElnoRexCompleteOperations
{
    public class ElnoRexCompleteOperations_Row_ViewModel : ViewModelBase
    {
        
        /// <summary>
        /// Names joined with ", ", for example "A, B"; the parent view model splits this on commas
        /// and trims each name to filter rows.
        /// </summary>
        public String ElnoRexNames { get; set; }
        public Guid CompanyId { get; set; }
        public String CompanyName { get; set; }
        public Guid FarmId { get; set; }
        public String FarmName { get; set; }
        public Guid FieldId { get; set; }
        public String FieldName { get; set; }
        public DateTime OperationDate { get; set; }
        public int TotalProcessed { get; set; }
        public int ImagesProcessed { get; set; }
        public bool Errors { get; set; }

        public ElnoRexCompleteOperations_Row_ViewModel(IGrouping<(DateTime, Guid), ServerSync_Admin_ElnoRex_ElnoRexOperation> operationGrouping)
        {
            // Get the elnorexs that were run on the operation
            ElnoRexNames = string.Join(", ", operationGrouping.Select(op => op.ElnoRexName));

            OperationDate = operationGrouping.Key.Item1;

            FieldId = operationGrouping.Key.Item2;
            // The key covers only date and field, so farm and company values come from the first
            // record alone; GroupBy never yields an empty group, so First cannot throw here.
            FieldName = operationGrouping.First().FieldName;
            FarmId = operationGrouping.First().FarmId;
            FarmName = operationGrouping.First().FarmName;
            CompanyId = operationGrouping.First().CompanyId;
            CompanyName = operationGrouping.First().CompanyName;

            // Summed across records: two runs reporting 5 and 3 images processed give 8.
            ImagesProcessed = operationGrouping.Sum(op => op.ImagesProcessed);
            // Despite its name, this holds the summed TotalImages of each record.
            TotalProcessed = operationGrouping.Sum(op => op.TotalImages);
            Errors = operationGrouping.Any(op => op.Errors);
        }
    }

}
