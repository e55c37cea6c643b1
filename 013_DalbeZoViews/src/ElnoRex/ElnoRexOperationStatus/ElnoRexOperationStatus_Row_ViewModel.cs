/*
 * Row data for operation status: company, farm and field by id and name, operation date, image
 * counts and an error flag, held in auto-properties that raise no change notification.
 */
using System;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRex.ElnoRexOperationStatus;

public class ElnoRexOperationStatus_Row_ViewModel : ViewModelBase
{
    public string ElnoRexNames { get; set; } = null!;
    public Guid CompanyId { get; set; }
    
    public string CompanyName { get; set; } = null!;
    
    public Guid FarmId { get; set; }
    
    public string FarmName { get; set; } = null!;
    
    public Guid FieldId { get; set; }
    
    public string FieldName { get; set; } = null!;
    
    public DateTime OperationDate { get; set; }
    
    public int UnprocessedImages { get; set; } = 0;
    public int ImagesProcessed { get; set; } = 0;
    public bool Errors { get; set; }
}
