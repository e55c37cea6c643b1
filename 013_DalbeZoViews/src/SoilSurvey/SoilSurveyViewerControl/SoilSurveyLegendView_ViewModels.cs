/*
 * View models for a soil-survey legend. A group holds a description and a list of rows, and each
 * row copies the code, class and description from one chart entry. A link pairs a description with
 * a URL. Each Load sets App first and then the bound values. Every setter raises a change
 * notification on each assignment, even when the value has not changed.
 */
using CropRecordsPCL.SoilSurvey;
using CropRecordsWPF;
using System.ComponentModel;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;

public class SoilSurveyLegendView_Group_ViewModel : ViewModelBase
{
    private string _description = "";

    /// <summary>
    /// Load and Dispose clear this list in place through the manager instead of replacing it, so
    /// bindings keep the same instance.
    /// </summary>
    public BindingList<SoilSurveyLegendView_Row_ViewModel> Rows { get; set; } = new BindingList<SoilSurveyLegendView_Row_ViewModel>();

    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged("Description");
        }
    }

    /// <summary>
    /// Clearing first means a second Load replaces the rows rather than appending to them. Rows
    /// follow the order of chartentries, and an empty list leaves Rows empty.
    /// </summary>
    public void Load(CropRecordsApp app, string description, List<SoilSurvey_Chart_Entry> chartentries)
    {
        App = app;
        Description = description;
        ViewModelBase_Manager.ClearBindingList(Rows);

        foreach (var chartentry in chartentries)
        {
            var vm = new SoilSurveyLegendView_Row_ViewModel();
            vm.Load(app, chartentry);
            Rows.Add(vm);
        }
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(Rows);

        base.Dispose();
    }
}

public class SoilSurveyLegendView_Link_ViewModel : ViewModelBase
{
    private string _url = "";
    private string _description = "";

    /// <summary>
    /// Url:
    /// </summary>
    public string Url
    {
        get => _url;
        set
        {
            _url = value;
            RaisePropertyChanged("Url");
        }
    }

    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged("Description");
        }
    }

    public void Load(CropRecordsApp app, string description, string url)
    {
        App = app;
        Url = url;
        Description = description;
    }
}

public class SoilSurveyLegendView_Row_ViewModel : ViewModelBase
{
    private string _code = "";
    private string _entryClass = "";
    private string _description = "";

    public string Code
    {
        get => _code;
        set
        {
            _code = value;
            RaisePropertyChanged("Code");
        }
    }

    public string EntryClass
    {
        get => _entryClass;
        set
        {
            _entryClass = value;
            RaisePropertyChanged("EntryClass");
        }
    }

    /// <summary>
    /// Description:
    /// </summary>
    public string Description
    {
        get => _description;
        set
        {
            _description = value;
            RaisePropertyChanged("Description");
        }
    }

    /// <summary>
    /// The row keeps copies of the entry's three strings, so later reassignments on the entry do
    /// not reach the row.
    /// </summary>
    public void Load(CropRecordsApp app, SoilSurvey_Chart_Entry chartentry)
    {
        App = app;
        Code = chartentry.Code;
        EntryClass = chartentry.EntryClass;
        Description = chartentry.Description;

    }
}
