/*
 * Wraps one GeoprospectorsDataDto for display. It copies the DTO's company name, field name, job
 * date and upload date into string properties that raise change notifications for binding. The
 * values are copied once, in the constructor, so later changes to the DTO's properties do not show
 * in the row. The DTO itself is kept so commands can read its DataId.
 */
using CropRecordsPCL.ServerConnection.Geoprospectors;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Geoprospectors;

public class GeoprospectorsDataRow_ViewModel : ViewModelBase
{
    public GeoprospectorsDataDto DataDto { get; set; }

    public string CompanyName
    {
        get { return _company; }
        set { _company = value; RaisePropertyChanged(nameof(CompanyName)); }
    }

    private string _dateUploaded { get; set; } = string.Empty;
    private string _company { get; set; } = string.Empty;
    private string _jobDate { get; set; } = string.Empty;
    private string _fieldName { get; set; } = string.Empty;

    public string JobDate
    {
        get { return _jobDate; }
        set { _jobDate = value; RaisePropertyChanged(nameof(JobDate)); }
    }
    public string FieldName
    {
        get { return _fieldName; }
        set { _fieldName = value; RaisePropertyChanged(nameof(FieldName)); }
    }
    public string DateUploaded
    {
        get { return _dateUploaded; }
        set { _dateUploaded = value; RaisePropertyChanged(nameof(DateUploaded)); }
    }

    public GeoprospectorsDataRow_ViewModel(GeoprospectorsDataDto dataDto)
    {
        DataDto = dataDto;
        CompanyName = dataDto.CompanyName;
        FieldName = dataDto.FieldName;
        // Both dates become text through ToString, so their format follows the current culture.
        JobDate = dataDto.JobDate.ToString();
        DateUploaded = dataDto.DateAdded.ToString();
    }
}
