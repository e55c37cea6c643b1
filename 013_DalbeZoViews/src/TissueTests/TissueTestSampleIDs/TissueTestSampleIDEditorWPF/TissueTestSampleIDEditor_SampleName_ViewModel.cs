using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF;

/// <summary>
/// One sample row in the editor; changing the name or the field area saves straight to the
/// database.
/// </summary>
public class TissueTestSampleIDEditor_SampleName_ViewModel : ViewModelBase
{
    #region public properties and Fields - Data used in the ViewModel - includes Data Bindings and Datatables

    public Guid TissueTestSampleNameID { get; set; }

    // tissueTestSampleName holds the tissue test sample name when loaded up - it is used when a sample is edited
    private TissueTestSampleName tissueTestSampleName;

    // SampleName - bound field used to hold the id or name of the tissue sample
    private string sampleName = "";
    public string SampleName
    {
        get => sampleName;
        // Saves only when the text differs from the stored name. The binding updates on LostFocus,
        // so this runs once per edit, not once per keystroke.
        set
        {
            sampleName = value;
            OnPropertyChanged( nameof(SampleName));

            // tissueTestSampleName is only set by one of the Set methods, so a binding write
            // before then throws.
            if (tissueTestSampleName.SampleName != sampleName)
            {
                tissueTestSampleName.SampleName = sampleName;
                tissueTestSampleName.Save();
            }
        }
    }

    // SelectedFieldArea - current field area where the sample was taken (KDM or Z1 - Z18 etc)
    private TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel _selectedFieldArea;
    public TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel SelectedFieldArea
    {
        get => _selectedFieldArea;
        set
        {
            _selectedFieldArea = value;
            // A null selection is kept but not saved, so the stored area stays unchanged.
            if (_selectedFieldArea is not null)
            {
                if (tissueTestSampleName.TissueTestFieldAreaID != _selectedFieldArea.TissueTestFieldAreaID)
                {
                    tissueTestSampleName.TissueTestFieldAreaID = _selectedFieldArea.TissueTestFieldAreaID;
                    tissueTestSampleName.Save();
                }
            }
        }
    }

    // TissueTestFieldAreaViewModels - holds the list of field areas used to populate the list of options in the dropdown control
    public BindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel> TissueTestFieldAreaViewModels { get; set; }
    #endregion

    #region Display Content for Class and View Model

    // constructor used to create an empty or new ID and any other fields for the list or dropdown
    public TissueTestSampleIDEditor_SampleName_ViewModel()
    {
        TissueTestSampleNameID = Guid.Empty;
        TissueTestFieldAreaViewModels = new BindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel>();
    }

    // Method used to set the SampleName from a TissueSample Stub and populate the tissue test field area for the TissueSample
    public void SetTissueTestSampleNameStub(CropRecordsApp app, TissueTestSampleNameAndFieldArea_Stub tissueTestSampleNameStub, List<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel> tissueTestFieldAreaViewModels)
    {
        App = app;

        tissueTestSampleName = new TissueTestSampleName(app.NavigationState.dbinfo, tissueTestSampleNameStub.TissueTestSampleNameID);

        getTissueTestFieldAreaList(tissueTestFieldAreaViewModels);

        // The backing fields are written directly so that loading does not go through the setters
        // and save again.
        sampleName = tissueTestSampleNameStub.TissueTestSampleName;
        GetSelectedTissueTestFieldArea(tissueTestSampleNameStub.TissueTestFieldAreaID); 

        TissueTestSampleNameID = tissueTestSampleName.TissueTestSampleNameID;
    }

    // Method used to set the TissueTestSampleName from a TissueTestSampleName (Quick Load) and populate the tissue test field area for the Sample
    public void SetTissueTestSampleName(CropRecordsApp app, TissueTestSampleName tissueTestSampleName, List<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel> tissueTestFieldAreaViewModels)
    {
        App = app;
        this.tissueTestSampleName = tissueTestSampleName; 

        sampleName =  tissueTestSampleName.SampleName;
        TissueTestSampleNameID = tissueTestSampleName.TissueTestSampleNameID;

        getTissueTestFieldAreaList(tissueTestFieldAreaViewModels);

        GetSelectedTissueTestFieldArea(tissueTestSampleName.TissueTestFieldAreaID);
    }

    // method used to select the appropriate tissue test field area from the list of field areas
    private void GetSelectedTissueTestFieldArea(Guid TissueTestFieldAreaID)
    {
        // Falls back to the entry with an empty ID, then to null, when the stored area is not in
        // the list.
        var vmList = TissueTestFieldAreaViewModels.Where(t => t.TissueTestFieldAreaID == TissueTestFieldAreaID).ToList();
        if (vmList.Count > 0)
        {
            _selectedFieldArea = vmList[0];         
        }
        else
        {
            var vmList2 = TissueTestFieldAreaViewModels.Where(t => t.TissueTestFieldAreaID == Guid.Empty).ToList();
            if (vmList2.Count > 0)
            {
                _selectedFieldArea = vmList2[0];
            }
            else
            {
                _selectedFieldArea = null;
            }
        }

        // The backing field was set directly, so the change is raised by hand for the combo box.
        RaisePropertyChanged("SelectedFieldArea");
    }

    // method used to fill the list of tissue test field areas from the given list
    private void getTissueTestFieldAreaList(List<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel> tissueTestFieldAreaViewModels)
    {
        TissueTestFieldAreaViewModels.ClearBindingList();

        foreach (var testRow in tissueTestFieldAreaViewModels)
            { TissueTestFieldAreaViewModels.Add(testRow); }
    }
    #endregion

    #region Commands for the Buttons and Datagrids
    // delete the current sample
    private ICommand deleteCommand;
    public ICommand DeleteCommand
    {
        get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteAction)); }
    }

    private void DeleteAction()
    {
        // Delete removes the record but leaves this row model in place for its owner to take away.
        if (MessageBoxResult.Yes == MessageBox.Show($"Are you sure you want to delete this sample name {sampleName}? ", "Confirm Delete?", MessageBoxButton.YesNo))
        { 
            tissueTestSampleName.Delete();
        }
    }
    #endregion


    public override void Dispose()
    {
        // Disposes the selected area model, which is one of the list items and may be shared with
        // the caller's list.
        if (_selectedFieldArea != null)
            { _selectedFieldArea.Dispose(); }

        base.Dispose();
    }
}
