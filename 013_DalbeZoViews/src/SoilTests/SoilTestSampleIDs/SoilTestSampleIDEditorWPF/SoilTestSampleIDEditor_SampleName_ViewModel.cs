/*
 * Backs one soil-test sample name in the sample ID editor. One of the two Set methods loads a
 * SoilTestSampleName record together with the shared list of field-area choices. From then on, the
 * SampleName, Locations, SamplingMethod and SelectedFieldArea setters write each edit through to
 * that record and save it at once. Loading assigns backing fields directly, so filling the view
 * does not trigger saves. DeleteCommand removes the record after a yes/no confirmation.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using CropRecordsWPF;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDEditorWPF;

public class SoilTestSampleIDEditor_SampleName_ViewModel : ViewModelBase
{
    public Guid SoilTestSampleNameID { get; set; }

    /// <summary>
    /// Record that every setter writes through to; it is null until SetSoilTestSampleNameStub or
    /// SetSoilTestSampleName runs, so one of those must be called before any setter is used.
    /// </summary>
    private SoilTestSampleName soilTestSampleName;

    public SoilTestSampleIDEditor_SampleName_ViewModel()
    {
        SoilTestSampleNameID = Guid.Empty;
        SoilTestFieldAreaViewModels = new BindingList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel>();
    }

    /// <summary>
    /// Loads from a stub. The full record is read again from the database by the stub's ID, but the
    /// name and sampling method come from the stub itself. Backing fields are assigned instead of
    /// properties, so nothing is saved while loading.
    /// </summary>
    public void SetSoilTestSampleNameStub(
        CropRecordsApp app,
        SoilTestSampleNameAndFieldArea_Stub soilTestSampleNameStub,
        List<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> soilTestFieldAreaViewModels)
    {
        App = app;
        soilTestSampleName = new SoilTestSampleName(app.NavigationState.dbinfo, soilTestSampleNameStub.SoilTestSampleNameID);
        // The field-area list is filled before GetSelectedSoilTestFieldArea, because that method
        // searches it.
        getSoilTestFieldAreaList(soilTestFieldAreaViewModels);
        sampleName = soilTestSampleNameStub.SoilTestSampleName;
        samplingMethod = soilTestSampleNameStub.SamplingMethod;
        RaisePropertyChanged(nameof(SamplingMethod));
        locations = soilTestSampleName.Locations;
        RaisePropertyChanged(nameof(Locations));
        GetSelectedSoilTestFieldArea(soilTestSampleNameStub.SoilTestFieldAreaID);
        SoilTestSampleNameID = soilTestSampleName.SoilTestSampleNameID;
    }

    /// <summary>
    /// Same loading steps as the stub overload, but the caller's record object is kept as it is, so
    /// later saves go to that same instance.
    /// </summary>
    public void SetSoilTestSampleName(
        CropRecordsApp app, 
        SoilTestSampleName soilTestSampleName, 
        List<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> soilTestFieldAreaViewModels)
    {
        App = app;
        
        this.soilTestSampleName = soilTestSampleName;
        sampleName = soilTestSampleName.SampleName;
        samplingMethod = soilTestSampleName.SamplingMethod;
        RaisePropertyChanged(nameof(SamplingMethod));
        locations = soilTestSampleName.Locations;
        RaisePropertyChanged(nameof(Locations));
        SoilTestSampleNameID = soilTestSampleName.SoilTestSampleNameID;

        getSoilTestFieldAreaList(soilTestFieldAreaViewModels);
        GetSelectedSoilTestFieldArea(soilTestSampleName.SoilTestFieldAreaID);
    }


    private string sampleName = "";

    public string SampleName
    {
        get
        {
            return sampleName;
        }
        set
        {
            sampleName = value;

            this.OnPropertyChanged("SampleName");
            // Saves only when the text differs from the record, so assigning the same name writes
            // nothing; the change notification is raised either way.
            if (soilTestSampleName.SampleName != sampleName)
            {
                soilTestSampleName.SampleName = sampleName;
                soilTestSampleName.Save();
            }
        }
    }

    private List<CRPointD2> locations;

    public List<CRPointD2> Locations
    {
        get { return locations; }
        set
        {
            locations = value;
            // This setter saves on every assignment, with no check for an unchanged list.
            soilTestSampleName.Locations = locations;
            soilTestSampleName.Save();
            RaisePropertyChanged("Locations");

        }
    }

    private string samplingMethod = string.Empty;
    public string SamplingMethod
    {
        get
        {
            return samplingMethod;
        }
        set
        {
            // An equal value is ignored, so there is no save and no notification.
            if (samplingMethod != value)
            {
                samplingMethod = value;
                soilTestSampleName.SamplingMethod = samplingMethod;
                soilTestSampleName.Save();
                RaisePropertyChanged(nameof(SamplingMethod));
            }
        }
    }


    private SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel selectedFieldArea;

    public SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel SelectedFieldArea
    {
        get
        {
            return selectedFieldArea;
        }
        set
        {
            // A null selection is stored, but it leaves the record's field area as it was and
            // saves nothing.
            selectedFieldArea = value;
            if (selectedFieldArea is not null)
            {
                if (soilTestSampleName.SoilTestFieldAreaID != selectedFieldArea.SoilTestFieldAreaID)
                {
                    soilTestSampleName.SoilTestFieldAreaID = selectedFieldArea.SoilTestFieldAreaID;
                    soilTestSampleName.Save();
                }
            }
        }
    }
    /// <summary>
    /// Picks the row whose ID matches. If none matches, it falls back to the row whose ID is
    /// Guid.Empty, and otherwise it selects null. It writes the backing field rather than
    /// SelectedFieldArea, so selecting during load never saves.
    /// </summary>
    private void GetSelectedSoilTestFieldArea(Guid SoilTestFieldAreaID)
    {
        List<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> SelectedList = SoilTestFieldAreaViewModels
            .Where(t => t.SoilTestFieldAreaID == SoilTestFieldAreaID)
            .ToList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel>();

        if (SelectedList.Count > 0)
            this.selectedFieldArea = SelectedList[0];
        else
        {
            List<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> GetDefaultList =
                SoilTestFieldAreaViewModels
                .Where(t => t.SoilTestFieldAreaID == Guid.Empty)
                .ToList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel>();
            if (GetDefaultList.Count > 0)
                this.selectedFieldArea = GetDefaultList[0];
            else
                this.selectedFieldArea = null;
        }
        RaisePropertyChanged(nameof(SelectedFieldArea));
    }

    public BindingList<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> SoilTestFieldAreaViewModels { get; set; }

    /// <summary>
    /// Replaces the contents instead of the BindingList instance, so bindings to
    /// SoilTestFieldAreaViewModels stay attached; the rows added are the caller's own objects.
    /// </summary>
    private void getSoilTestFieldAreaList(List<SoilTestSampleIDEditor_SoilTestFieldArea_ViewModel> soilTestFieldAreaViewModels)
    {
        ViewModelBase_Manager.ClearBindingList(SoilTestFieldAreaViewModels);
        foreach (var viewModel in soilTestFieldAreaViewModels)
        {
            SoilTestFieldAreaViewModels.Add(viewModel);
        }
    }

    private ICommand? deleteCommand;
    /// <summary>
    /// The command is created on first access and reused after that.
    /// </summary>
    public ICommand DeleteCommand => deleteCommand ??= new DelegateCommand(DeleteAction);

    private void DeleteAction()
    {
        // Only a Yes answer deletes the record.
        if (MessageBoxResult.Yes == MessageBox.Show($"Are you sure you want to delete this sample name {sampleName}? ", "Confirm Delete?", MessageBoxButton.YesNo))
        {
            soilTestSampleName.Delete();
        }
    }

    public override void Dispose()
    {
        base.Dispose();
    }

}
