/*
 * Backs a WPF view that edits one field's variable-rate defaults: ten zone acreages with a total,
 * notes, a field abbreviation, a legend that sets zone colours and how many zone rows show, and a
 * map image. SetField must run first, because it loads the stored FieldVRDefault record and
 * resolves the generator that the later commands use. Most edits follow one pattern: reload the
 * record if it exists in the database, read its prescription data, change one value, then write
 * the data back and save only when something changed. Generated acres and map go into preview
 * properties and reach the stored values only when the accept command runs. Notifications from the
 * app's event source reload the record or keep the legend list current when other code changes
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

using Microsoft.Extensions.DependencyInjection;

using DalbeZo.Views.MainWPF.TabbedView;

using System.Windows.Forms;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldVRDefault;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

using CropRecordsWPF;
using CropRecordsWPF.Helper;

using Button = System.Windows.Controls.Button;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;

namespace DalbeZo.Views.VariableRate.FieldVRDefaults;

[SRDITransient]
public class FieldVRDefaultsView_ViewModel : ViewModelBase
{
#region Property Variables

    /// <summary>
    /// Optional callback passed to SetField and awaited at the end of AcceptGeneratedAcresAndMaps;
    /// when it is null that step is skipped.
    /// </summary>
    private Func<Task> _reloadCallback;
    /// <summary>
    /// Taken from the user's contact in the constructor; used to load company legends and to filter
    /// legend events by CompanyID.
    /// </summary>
    private Company _company;
    private ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// Used only in SetField, to resolve a FieldVR_DefaultAcresAndMap_Generator each time a field
    /// is set.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    private Field _field;
    /// <summary>
    /// The record that every edit reads and saves. It is null until SetField runs, so the setters
    /// that guard on it change nothing in storage before then.
    /// </summary>
    private CropRecordsClientDB.FieldVRDefault _fieldVrDefault;
    /// <summary>
    /// Holds the generated zone acres and bitmap path between a generation run and acceptance;
    /// created in SetField and disposed in Dispose.
    /// </summary>
    private FieldVR_DefaultAcresAndMap_Generator _vrDefaultGenerator;

    /// <summary>
    /// Zone count used when the legend is loaded from stored data, so all ten zone rows show after
    /// a load; ChooseLegendAction passes the chosen legend's own count instead.
    /// </summary>
    private int numZones = 10;
    private string fieldName = "";
    private string fieldAbbrev = "";
    private string acresUnitHeading = "";
    private string mapPath = "";
    private bool showPreview = false;
    private BitmapImage previewMapImage = null;

    /// <summary>
    /// Row visibility flags. SetLegend makes zone N visible when the zone count is at least N.
    /// </summary>
    private bool zone1Visible = true;
    private bool zone2Visible = true;
    private bool zone3Visible = true;
    private bool zone4Visible = true;
    private bool zone5Visible = true;
    private bool zone6Visible = true;
    private bool zone7Visible = true;
    private bool zone8Visible = true;
    private bool zone9Visible = true;
    private bool zone10Visible = true;

    private bool _isLoading = false;

    /// <summary>
    /// Zone colours start white and change only in SetLegend. Their properties have no setters, so
    /// SetLegend raises their change notices itself.
    /// </summary>
    private Color zone1Color = Colors.White;
    private Color zone2Color = Colors.White;
    private Color zone3Color = Colors.White;
    private Color zone4Color = Colors.White;
    private Color zone5Color = Colors.White;
    private Color zone6Color = Colors.White;
    private Color zone7Color = Colors.White;
    private Color zone8Color = Colors.White;
    private Color zone9Color = Colors.White;
    private Color zone10Color = Colors.White;

    public override Type WPFViewType()
    {
        return typeof(FieldVRDefaultsView);
    }

    /// <summary>
    /// Stored zone acres as text. Their setters persist each change through UpdateAcres.
    /// </summary>
    private string acresZone1 = "";
    private string acresZone2 = "";
    private string acresZone3 = "";
    private string acresZone4 = "";
    private string acresZone5 = "";
    private string acresZone6 = "";
    private string acresZone7 = "";
    private string acresZone8 = "";
    private string acresZone9 = "";
    private string acresZone10 = "";
    private string totalAcres = "";

    /// <summary>
    /// Generated acres shown in the preview before acceptance. Setting them never touches the
    /// stored record.
    /// </summary>
    private string previewAcresZone1 = "";
    private string previewAcresZone2 = "";
    private string previewAcresZone3 = "";
    private string previewAcresZone4 = "";
    private string previewAcresZone5 = "";
    private string previewAcresZone6 = "";
    private string previewAcresZone7 = "";
    private string previewAcresZone8 = "";
    private string previewAcresZone9 = "";
    private string previewAcresZone10 = "";
    private string previewTotalAcres = "";

    private string _totalAreaLabel = "";
    private string _selectedSwatMapFileName = "";

#endregion

#region Public Fields

    /// <summary>
    /// Combo box items for legend choice: nine standard entries carrying Guid.Empty IDs plus one
    /// entry per company legend. GetLegends rebuilds the list and the legend event handler keeps it
    /// current.
    /// </summary>
    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Legends { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
    
    public string FieldName
    {
        get { return fieldName; }
        set
        {
            fieldName = value;
            RaisePropertyChanged(nameof(FieldName));
        }
    }

    public bool ShowPreview
    {
        get { return showPreview; }
        set
        {
            showPreview = value; 
            RaisePropertyChanged(nameof(ShowPreview));
        }
    }

    /// <summary>
    /// The setter saves the new abbreviation straight to the record but raises no change notice.
    /// SetFieldVRDefault writes the backing field directly and raises the notice itself, so loading
    /// a record does not write it back.
    /// </summary>
    public string FieldAbbrev
    {
        get { return fieldAbbrev; }
        set
        {
            fieldAbbrev = value;
            if (_fieldVrDefault != null)
            {
                // Reloading before the comparison means the check and the save work from the copy
                // in the database, not from an older in-memory one.
                if (_fieldVrDefault.ExistsInDatabase)
                {
                    _fieldVrDefault.Reload();
                }

                if (_fieldVrDefault.FieldAbbrev != fieldAbbrev)
                {
                    _fieldVrDefault.FieldAbbrev = fieldAbbrev;
                    _fieldVrDefault.Save();
                }
            }
        }
    }

    public string AcresUnitHeading
    {
        get { return acresUnitHeading; }
        set
        {
            acresUnitHeading = value;
            OnPropertyChanged("AcresUnitHeading");
        }
    }

    public string MapPath
    {
        get { return mapPath; }
        set
        {
            mapPath = value;
            RaisePropertyChanged(nameof(MapPath));
        }
    }

    public BitmapImage PreviewMapImage
    {
        get { return previewMapImage; }
        set
        {
            previewMapImage = value;
            RaisePropertyChanged(nameof(PreviewMapImage));
        }
    }

    /// <summary>
    /// Visibility properties for the zone rows. SetLegend drives them from the zone count.
    /// </summary>
    public bool Zone1Visible
    {
        get { return zone1Visible; }
        set
        {
            zone1Visible = value;
            OnPropertyChanged("Zone1Visible");
        }
    }

    public bool Zone2Visible
    {
        get { return zone2Visible; }
        set
        {
            zone2Visible = value;
            OnPropertyChanged("Zone2Visible");
        }
    }

    public bool Zone3Visible
    {
        get { return zone3Visible; }
        set
        {
            zone3Visible = value;
            OnPropertyChanged("Zone3Visible");
        }
    }

    public bool Zone4Visible
    {
        get { return zone4Visible; }
        set
        {
            zone4Visible = value;
            OnPropertyChanged("Zone4Visible");
        }
    }

    public bool Zone5Visible
    {
        get { return zone5Visible; }
        set
        {
            zone5Visible = value;
            OnPropertyChanged("Zone5Visible");
        }
    }

    public bool Zone6Visible
    {
        get { return zone6Visible; }
        set
        {
            zone6Visible = value;
            OnPropertyChanged("Zone6Visible");
        }
    }

    public bool Zone7Visible
    {
        get { return zone7Visible; }
        set
        {
            zone7Visible = value;
            OnPropertyChanged("Zone7Visible");
        }
    }

    public bool Zone8Visible
    {
        get { return zone8Visible; }
        set
        {
            zone8Visible = value;
            OnPropertyChanged("Zone8Visible");
        }
    }

    public bool Zone9Visible
    {
        get { return zone9Visible; }
        set
        {
            zone9Visible = value;
            OnPropertyChanged("Zone9Visible");
        }
    }

    public bool Zone10Visible
    {
        get { return zone10Visible; }
        set
        {
            zone10Visible = value;
            OnPropertyChanged("Zone10Visible");
        }
    }

    public bool IsLoading
    {
        get
        {
            return _isLoading;
        }
        set
        {
            _isLoading = value;
            OnPropertyChanged(nameof(IsLoading));
        }
    }

    /// <summary>
    /// Read-only colour properties. Binding picks up new values only because SetLegend raises the
    /// notices by name.
    /// </summary>
    public Color Zone1Color
    {
        get { return zone1Color; }
    }

    public Color Zone2Color
    {
        get { return zone2Color; }
    }

    public Color Zone3Color
    {
        get { return zone3Color; }
    }

    public Color Zone4Color
    {
        get { return zone4Color; }
    }

    public Color Zone5Color
    {
        get { return zone5Color; }
    }

    public Color Zone6Color
    {
        get { return zone6Color; }
    }

    public Color Zone7Color
    {
        get { return zone7Color; }
    }

    public Color Zone8Color
    {
        get { return zone8Color; }
    }

    public Color Zone9Color
    {
        get { return zone9Color; }
    }

    public Color Zone10Color
    {
        get { return zone10Color; }
    }

    /// <summary>
    /// Setting any AcresZoneN property stores the text, persists it through UpdateAcres (zone N
    /// maps to ZoneAcres[N-1]), refreshes TotalAcres and then notifies. UpdateZoneAcres also goes
    /// through these setters, so accepting generated acres saves each changed zone.
    /// </summary>
    public string AcresZone1
    {
        get { return acresZone1; }
        set
        {
            acresZone1 = value;
            UpdateAcres(1, acresZone1);
            RaisePropertyChanged(nameof(AcresZone1));
        }
    }

    public string AcresZone2
    {
        get { return acresZone2; }
        set
        {
            acresZone2 = value;
            UpdateAcres(2, acresZone2);
            RaisePropertyChanged(nameof(AcresZone2));
        }
    }

    public string AcresZone3
    {
        get { return acresZone3; }
        set
        {
            acresZone3 = value;
            UpdateAcres(3, acresZone3);
            RaisePropertyChanged(nameof(AcresZone3));
        }
    }

    public string AcresZone4
    {
        get { return acresZone4; }
        set
        {
            acresZone4 = value;
            UpdateAcres(4, acresZone4);
            RaisePropertyChanged(nameof(AcresZone4));
        }
    }

    public string AcresZone5
    {
        get { return acresZone5; }
        set
        {
            acresZone5 = value;
            UpdateAcres(5, acresZone5);
            RaisePropertyChanged(nameof(AcresZone5));
        }
    }

    public string AcresZone6
    {
        get { return acresZone6; }
        set
        {
            acresZone6 = value;
            UpdateAcres(6, acresZone6);
            RaisePropertyChanged(nameof(AcresZone6));
        }
    }

    public string AcresZone7
    {
        get { return acresZone7; }
        set
        {
            acresZone7 = value;
            UpdateAcres(7, acresZone7);
            RaisePropertyChanged(nameof(AcresZone7));
        }
    }

    public string AcresZone8
    {
        get { return acresZone8; }
        set
        {
            acresZone8 = value;
            UpdateAcres(8, acresZone8);
            RaisePropertyChanged(nameof(AcresZone8));
        }
    }

    public string AcresZone9
    {
        get { return acresZone9; }
        set
        {
            acresZone9 = value;
            UpdateAcres(9, acresZone9);
            RaisePropertyChanged(nameof(AcresZone9));
        }
    }

    public string AcresZone10
    {
        get { return acresZone10; }
        set
        {
            acresZone10 = value;
            UpdateAcres(10, acresZone10);
            RaisePropertyChanged(nameof(AcresZone10));
        }
    }

    /// <summary>
    /// Display value only: this setter does not save. RefreshTotalAcres fills it from the
    /// prescription's TotalAcres, and the accept command sets it from PreviewTotalAcres.
    /// </summary>
    public string TotalAcres
    {
        get { return totalAcres; }
        set
        {
            totalAcres = value;
            RaisePropertyChanged(nameof(TotalAcres));
        }
    }

    /// <summary>
    /// Preview acres for each zone, filled by UpdatePreviewZoneAcres after a generation run and
    /// shown while ShowPreview is true.
    /// </summary>
    public string PreviewAcresZone1
    {
        get { return previewAcresZone1; }
        set
        {
            previewAcresZone1 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone1));
        }
    }

    public string PreviewAcresZone2
    {
        get { return previewAcresZone2; }
        set
        {
            previewAcresZone2 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone2));
        }
    }

    public string PreviewAcresZone3
    {
        get { return previewAcresZone3; }
        set
        {
            previewAcresZone3 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone3));
        }
    }

    public string PreviewAcresZone4
    {
        get { return previewAcresZone4; }
        set
        {
            previewAcresZone4 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone4));
        }
    }

    public string PreviewAcresZone5
    {
        get { return previewAcresZone5; }
        set
        {
            previewAcresZone5 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone5));
        }
    }

    public string PreviewAcresZone6
    {
        get { return previewAcresZone6; }
        set
        {
            previewAcresZone6 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone6));
        }
    }

    public string PreviewAcresZone7
    {
        get { return previewAcresZone7; }
        set
        {
            previewAcresZone7 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone7));
        }
    }

    public string PreviewAcresZone8
    {
        get { return previewAcresZone8; }
        set
        {
            previewAcresZone8 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone8));
        }
    }

    public string PreviewAcresZone9
    {
        get { return previewAcresZone9; }
        set
        {
            previewAcresZone9 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone9));
        }
    }

    public string PreviewAcresZone10
    {
        get { return previewAcresZone10; }
        set
        {
            previewAcresZone10 = value;
            RaisePropertyChanged(nameof(PreviewAcresZone10));
        }
    }

    public string PreviewTotalAcres
    {
        get { return previewTotalAcres; }
        set
        {
            previewTotalAcres = value;
            RaisePropertyChanged(nameof(PreviewTotalAcres));
        }
    }

    public string TotalAreaLabel
    {
        get { return _totalAreaLabel; }
        set { 
            _totalAreaLabel = value;
            RaisePropertyChanged(nameof(TotalAreaLabel));
        }
    }

    public string SelectedSwatMapFileName
    {
        get
        {
            return _selectedSwatMapFileName;
        }

        set
        {
            _selectedSwatMapFileName = value;
            OnPropertyChanged(nameof(SelectedSwatMapFileName));
        }
    }

#endregion

    private string legendName = "";
    private Field _selectedfield = null;
    private Farm_Desktop _selectedFarm = null;

    public string LegendName
    {
        get
        {
            return legendName;
        }

        set
        {
            legendName = value;
            OnPropertyChanged(nameof(LegendName));
        }
    }

    public Field SelectedField
    {
        get
        {
            return _selectedfield;
        }

        set
        {
            _selectedfield = value;
            OnPropertyChanged(nameof(SelectedField));
        }
    }

    public Farm_Desktop SelectedFarm
    {
        get
        {
            return _selectedFarm;
        }

        set
        {
            _selectedFarm = value;
            OnPropertyChanged(nameof(SelectedFarm));
        }
    }
    /// <summary>
    /// Reads the prescription data again and shows its TotalAcres formatted with "{0:0.}", which
    /// drops the decimals and rounds to a whole number, so 152.6 is shown as "153". If the data is
    /// not version 1, TotalAcres keeps its old text.
    /// </summary>
    private void RefreshTotalAcres()
    {
        var data = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
        if (data is VariableRatePrescription_Data_V1)
        {
            var vrPrescription = (VariableRatePrescription_Data_V1)data;
            TotalAcres = string.Format("{0:0.}", vrPrescription.TotalAcres);
        }
    }

    /// <summary>
    /// Persists one zone's acreage. The zone number runs from 1 to 10 and indexes ZoneAcres from 0.
    /// Text that does not parse as a double, such as "" or "abc", saves nothing, but the total is
    /// still refreshed.
    /// </summary>
    private void UpdateAcres(int zone, string newAcres)
    {
        try
        {
            double aDouble = 0;
            // For example, "12.5" entered for zone 3 is compared with ZoneAcres[2] and saved there
            // only if it differs.
            if (double.TryParse(newAcres, out aDouble) && _fieldVrDefault != null)
            {
                if (_fieldVrDefault.ExistsInDatabase)
                {
                    _fieldVrDefault.Reload();
                }

                var data = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
                if (data is VariableRatePrescription_Data_V1)
                {
                    var vrPrescription = (VariableRatePrescription_Data_V1)data;

                    // Skipping equal values avoids a save when a setter is given the number that
                    // is already stored, for example when accepted acres match the record.
                    if (vrPrescription.ZoneAcres[zone - 1] != aDouble )
                    {
                        vrPrescription.ZoneAcres[zone - 1] = aDouble;
     
                        IFieldVRDefault_Manager.SetPrescriptionData(_fieldVrDefault, vrPrescription);
                        _fieldVrDefault.Save();
                    }
                }                
            }

            // Runs on every call, including failed parses and unchanged values, so TotalAcres
            // always reflects the prescription's stored total.
            RefreshTotalAcres();
        }
        catch (Exception aaa)
        {
        }
    }

    /// <summary>
    /// Uses the same reload, compare and save pattern as the acreage setters, but raises its change
    /// notice before saving. SetFieldVRDefault writes _DefaultNotes directly so that loading does
    /// not save.
    /// </summary>
    public string DefaultNotes
    {
        get
        {
            return _DefaultNotes;
        }
        set
        {
            _DefaultNotes = value;
            OnPropertyChanged(nameof(DefaultNotes));
            if (_fieldVrDefault != null)
            {
                if (_fieldVrDefault.ExistsInDatabase)
                {
                    _fieldVrDefault.Reload();
                }

                var data = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
                if (data is VariableRatePrescription_Data_V1)
                {
                    var vrPrescription = (VariableRatePrescription_Data_V1)data;

                    if (vrPrescription.Notes != _DefaultNotes)
                    {
                        vrPrescription.Notes = _DefaultNotes;

                        IFieldVRDefault_Manager.SetPrescriptionData(_fieldVrDefault, vrPrescription);
                        _fieldVrDefault.Save();
                    }
                }
            }           
        }
    }

    string _DefaultNotes = "";

    /// <summary>
    /// Needs clientDeviceUser.Contact.Company to be set, because the company is read here and later
    /// used by every legend lookup.
    /// </summary>
    public FieldVRDefaultsView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
    {
        App = app;
        _company = clientDeviceUser.Contact.Company;
        _clientDeviceUser = clientDeviceUser;

        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Prepares the view model for one field. The steps must run in this order: the record has to
    /// be loaded before SetFieldVRDefault reads it, and the generator is given SelectedField and
    /// SelectedFarm only after they are assigned above.
    /// </summary>
    public void SetField(Farm_Desktop farm, Field field, bool runSwatMapGeneration, Func<Task> reloadCallback = null)
    {
        _field = field;
        _reloadCallback = reloadCallback;
        FieldName = field.FieldName;
        SelectedField = field;
        SelectedFarm = farm;

        // The heading comes from the field's AcresUnit and also forms the total label, for example
        // "Total " followed by that heading.
        AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit);
        TotalAreaLabel = "Total " + AcresUnitHeading;
        HeaderText = "VR Defaults - " + FieldName;

        _fieldVrDefault = FieldManager.FieldVRDefault(field);

        // GetRequiredService throws if the generator type is not registered, so SetField fails at
        // this point.
        _vrDefaultGenerator = _serviceProvider.GetRequiredService<FieldVR_DefaultAcresAndMap_Generator>();
        _vrDefaultGenerator.SetFarmAndField(SelectedField, SelectedFarm);

        SetFieldVRDefault();

        //Run Swat Map Generation to Kick Things Off
        if (runSwatMapGeneration)
        {
            Loading = true;
            // Generation runs on a thread-pool task that is not awaited, so SetField returns
            // before the preview acres and image are ready.
            Task.Run(GenerateDefaultAcresAndMap);
            Loading = false;
        }
    }

    /// <summary>
    /// Copies the first ten zone entries, each rounded to one decimal, into the AcresZoneN setters,
    /// which save every changed zone. A null entry counts as 0, 23.46 becomes "23.5", and a list
    /// with fewer than ten entries leaves every zone unchanged.
    /// </summary>
    void UpdateZoneAcres(SwatMapGridAcresStats acresStats)
    {
        var acresByZone = acresStats.AcresByZone;

        if (acresByZone.Count >= 10)
        {
            for (int i = 0; i < 10; i++)
            {
                var acresString = Math.Round(acresByZone[i]?.Acres ?? 0, 1).ToString();
                switch (i)
                {
                    case 0:
                        AcresZone1 = acresString;
                    break;
                    case 1:
                        AcresZone2 = acresString;
                        break;
                    case 2:
                        AcresZone3 = acresString;
                        break;
                    case 3:
                        AcresZone4 = acresString;
                        break;
                    case 4:
                        AcresZone5 = acresString;
                        break;
                    case 5:
                        AcresZone6 = acresString;
                        break;
                    case 6:
                        AcresZone7 = acresString;
                        break;
                    case 7:
                        AcresZone8 = acresString;
                        break;
                    case 8:
                        AcresZone9 = acresString;
                        break;
                    case 9:
                        AcresZone10 = acresString;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same mapping as UpdateZoneAcres, but it fills only the preview properties, so nothing is
    /// saved.
    /// </summary>
    void UpdatePreviewZoneAcres(SwatMapGridAcresStats acresStats)
    {
        var acresByZone = acresStats.AcresByZone;
        if (acresByZone.Count >= 10)
        {
            for (int i = 0; i < 10; i++)
            {
                var acresString = Math.Round(acresByZone[i]?.Acres ?? 0, 1).ToString();
                switch (i)
                {
                    case 0:
                        PreviewAcresZone1 = acresString;
                    break;
                    case 1:
                        PreviewAcresZone2 = acresString;
                    break;
                    case 2:
                        PreviewAcresZone3 = acresString;
                    break;
                    case 3:
                        PreviewAcresZone4 = acresString;
                    break;
                    case 4:
                        PreviewAcresZone5 = acresString;
                    break;
                    case 5:
                        PreviewAcresZone6 = acresString;
                    break;
                    case 6:
                        PreviewAcresZone7 = acresString;
                    break;
                    case 7:
                        PreviewAcresZone8 = acresString;
                    break;
                    case 8:
                        PreviewAcresZone9 = acresString;
                    break;
                    case 9:
                        PreviewAcresZone10 = acresString;
                     break;
                }
            }
        }

    }

    /// <summary>
    /// Loads the screen from _fieldVrDefault. It writes the backing fields and raises the notices
    /// itself instead of using the setters, because the setters would save the values straight
    /// back. It expects ZoneAcres to hold at least ten entries. SetField, CopyImageFromPrescription
    /// and the update event handler all call it.
    /// </summary>
    void SetFieldVRDefault()
    {
        fieldAbbrev = _fieldVrDefault.FieldAbbrev;
        RaisePropertyChanged(nameof(FieldAbbrev));

        //Grid Prescription Data
        var data = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
        if (data is VariableRatePrescription_Data_V1)
        {
            var vrPrescription = (VariableRatePrescription_Data_V1)data;

            // Stored values are shown unrounded here, while values taken from the generator are
            // rounded to one decimal before being stored.
            acresZone1 = vrPrescription.ZoneAcres[0].ToString();
            acresZone2 = vrPrescription.ZoneAcres[1].ToString();
            acresZone3 = vrPrescription.ZoneAcres[2].ToString();
            acresZone4 = vrPrescription.ZoneAcres[3].ToString();
            acresZone5 = vrPrescription.ZoneAcres[4].ToString();
            acresZone6 = vrPrescription.ZoneAcres[5].ToString();
            acresZone7 = vrPrescription.ZoneAcres[6].ToString();
            acresZone8 = vrPrescription.ZoneAcres[7].ToString();
            acresZone9 = vrPrescription.ZoneAcres[8].ToString();
            acresZone10 = vrPrescription.ZoneAcres[9].ToString();
            RaisePropertyChanged(nameof(AcresZone1));
            RaisePropertyChanged(nameof(AcresZone2));
            RaisePropertyChanged(nameof(AcresZone3));
            RaisePropertyChanged(nameof(AcresZone4));
            RaisePropertyChanged(nameof(AcresZone5));
            RaisePropertyChanged(nameof(AcresZone6));
            RaisePropertyChanged(nameof(AcresZone7));
            RaisePropertyChanged(nameof(AcresZone8));
            RaisePropertyChanged(nameof(AcresZone9));
            RaisePropertyChanged(nameof(AcresZone10));

            TotalAcres = string.Format("{0:0.}", vrPrescription.TotalAcres);

            _DefaultNotes = vrPrescription.Notes;
            RaisePropertyChanged("DefaultNotes");

            // The legend is rebuilt from the stored LegendColors string. It is applied with the
            // numZones field, so all ten rows show after a load whatever the legend's own zone
            // count is.
            VariableRateLegend_Data_V1 legend = VariableRateLegend_Data_V1.Load(vrPrescription.LegendColors);
            SetLegend(legend, numZones);
        }

        //Grid Image
        var fileRef = _fieldVrDefault.MapFileReference;
        // If the record has no stored map reference, MapPath keeps whatever value it already had.
        if (fileRef.ExistsInDatabase)
        {
            string path = FileReference_Manager.GetLocalFilePath(fileRef);
            MapPath = path;
        }

        //Load Legends
        GetLegends();
    }

    /// <summary>
    /// Sets all ten colours from the legend, converting each with CRWPFColors.WPFColor, then shows
    /// the first numZones rows. The parameter hides the field of the same name; for example, 4
    /// shows zones 1 to 4 and hides zones 5 to 10.
    /// </summary>
    void SetLegend(VariableRateLegend_Data_V1 legendDataV1, int numZones)
    {
        LegendName = legendDataV1.LegendName;

        zone1Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(0));
        zone2Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(1));
        zone3Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(2));
        zone4Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(3));
        zone5Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(4));
        zone6Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(5));
        zone7Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(6));
        zone8Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(7));
        zone9Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(8));
        zone10Color = CRWPFColors.WPFColor(legendDataV1.GetZoneColor(9));

        OnPropertyChanged("Zone1Color");
        OnPropertyChanged("Zone2Color");
        OnPropertyChanged("Zone3Color");
        OnPropertyChanged("Zone4Color");
        OnPropertyChanged("Zone5Color");
        OnPropertyChanged("Zone6Color");
        OnPropertyChanged("Zone7Color");
        OnPropertyChanged("Zone8Color");
        OnPropertyChanged("Zone9Color");
        OnPropertyChanged("Zone10Color");

        Zone1Visible = numZones >= 1;
        Zone2Visible = numZones >= 2;
        Zone3Visible = numZones >= 3;
        Zone4Visible = numZones >= 4;
        Zone5Visible = numZones >= 5;
        Zone6Visible = numZones >= 6;
        Zone7Visible = numZones >= 7;
        Zone8Visible = numZones >= 8;
        Zone9Visible = numZones >= 9;
        Zone10Visible = numZones >= 10;
    }

    /// <summary>
    /// Created on first use and cached, so bindings always receive the same command instance.
    /// </summary>
    ICommand pasteFromADMSCommand;
    public ICommand PasteFromADMSCommand
    {
        get
        {
            return pasteFromADMSCommand ?? (pasteFromADMSCommand = new DelegateCommand(PasteFromADMSAction));
        }
    }

    /// <summary>
    /// Unlike the cached commands, a new DelegateCommand is built on each get. IsLoading is cleared
    /// in finally, so the busy state ends even when generation throws.
    /// </summary>
    public ICommand GenerateFromSelectedSwatMapCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                try
                {
                    IsLoading = true;
                    // Run the task on a background thread to avoid blocking the UI
                    await Task.Run(async () => await GenerateDefaultAcresAndMap());
                }
                catch (Exception)
                {
                }
                finally
                {
                    IsLoading = false;
                }

            });
        }
    }

    /// <summary>
    /// Waits for the generator, then copies its zone acres and total into the preview properties.
    /// Only the image is built on the UI thread; the preview properties are set on whichever thread
    /// runs this method.
    /// </summary>
    private async Task GenerateDefaultAcresAndMap()
    {
        await _vrDefaultGenerator.GenerateDefaultAcresAndMap();
        UpdatePreviewZoneAcres(_vrDefaultGenerator.ZoneAcres);
        PreviewTotalAcres = _vrDefaultGenerator.GetTotalAcres();

        // Update image on the UI thread
        if (File.Exists(_vrDefaultGenerator.GeneratedBitmapPath))
        {
            await RunOnUIThreadAsync(async () =>
            {
                // The BitmapImage is created inside the UI-thread callback, so it belongs to the
                // dispatcher whose view displays it.
                var image = new BitmapImage();
                await using (var stream = new FileStream(_vrDefaultGenerator.GeneratedBitmapPath, FileMode.Open, FileAccess.Read))
                {
                    image.BeginInit();
                    // OnLoad decodes the whole stream during EndInit, so the image stays usable
                    // after the using block closes the stream and the file is not kept open.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }
                PreviewMapImage = image;
            });

            // The preview appears only when a bitmap file exists. Otherwise the preview acres are
            // updated but the panel stays hidden.
            ShowPreview = true;
        }
    }

    /// <summary>
    /// Applies a generation run. The generated zone acres go through the saving setters, and each
    /// setter refreshes TotalAcres; the total is then overwritten with PreviewTotalAcres, so the
    /// preview text is what remains displayed.
    /// </summary>
    public ICommand AcceptGeneratedAcresAndMaps
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                ShowPreview = false;
                //Update Zone Acres
                UpdateZoneAcres(_vrDefaultGenerator.ZoneAcres);
                TotalAcres = PreviewTotalAcres;

                //Update Image
                _vrDefaultGenerator.AcceptGeneratedAcresAndMap();
                // Reloading picks up the saves made by the zone setters just above before SetImage
                // attaches the generated bitmap to the record.
                if (_fieldVrDefault.ExistsInDatabase)
                {
                    _fieldVrDefault.Reload();
                }
                FieldVRDefault_Manager.SetImage(_fieldVrDefault, _vrDefaultGenerator.GeneratedBitmapPath);

                //Show New Image & Data
                MapPath = FileReference_Manager.GetLocalFilePath(_fieldVrDefault.MapFileReference);

                if (_reloadCallback != null)
                {
                    await _reloadCallback();
                }
            });
        }
    }

    /// <summary>
    /// Reads clipboard text as XML for ZoneStats. When it holds exactly ten entries, each Area is
    /// rounded to one decimal and stored in ZoneAcres in list order, and the record is saved once
    /// if any value changed. The AcresZoneN display properties are not set here.
    /// </summary>
    private void PasteFromADMSAction()
    {
        string text = "";
        bool ok = false;
        System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
        if (System.Windows.Forms.Clipboard.ContainsText())
        {
            text = System.Windows.Forms.Clipboard.GetText();

            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(ZoneStats));
                using (var sr = new StringReader(text))
                {
                    var zoneStats = (ZoneStats)ser.Deserialize(sr);
                    // A list with any other count changes nothing and shows no message, because ok
                    // is still set below.
                    if (zoneStats.ZoneStatsList.Count == 10)
                    {
                        //Load Data
                        if (_fieldVrDefault.ExistsInDatabase)
                        {
                            _fieldVrDefault.Reload();
                        }
                        var vrData = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
                        if (vrData is VariableRatePrescription_Data_V1)
                        {
                            var vrPrescription = (VariableRatePrescription_Data_V1)vrData;

                            bool changed = false;
                            int i = 0;
                            foreach (var stat in zoneStats.ZoneStatsList)
                            {
                                // For example, an Area of 12.34 is stored as 12.3.
                                double a = Math.Round(stat.Area, 1);
                                if (vrPrescription.ZoneAcres[i] != a)
                                {
                                    vrPrescription.ZoneAcres[i] = a;
                                    changed = true;
                                }
                                i++;
                            }
                            if (changed)
                            {
                                IFieldVRDefault_Manager.SetPrescriptionData(_fieldVrDefault, vrPrescription);
                                _fieldVrDefault.Save();
                            }
                        }
                    }
                }
                ok = true;
            }
            catch (Exception aaa)
            {
            }
        }

        if (!ok)
        {
            MessageBox.Show("Error", "Could Not Paste");
        }
    }

    /// <summary>
    /// Clears the record's map reference and empties MapPath. The record must exist in the database
    /// and hold a reference; otherwise nothing is saved. Only the reference on the record is
    /// changed here.
    /// </summary>
    public ICommand DeleteImageCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                _fieldVrDefault.Reload();
                if (_fieldVrDefault.MapFileReferenceID != Guid.Empty)
                {
                    if (_fieldVrDefault.ExistsInDatabase)
                    {
                        _fieldVrDefault.MapFileReferenceID = Guid.Empty;
                        _fieldVrDefault.Save();
                        MapPath = "";
                    }
                }
            });
        }
    }

    ICommand selectFileCommand;
    public ICommand SelectFileCommand
    {
        get
        {
            return selectFileCommand ?? (selectFileCommand = new DelegateCommand(SelectFileAction));
        }
    }

    /// <summary>
    /// Lets the user pick an image file. Cancelling does nothing, and a chosen path that no longer
    /// exists produces a message. Otherwise the file is attached with SetImage and MapPath is set
    /// to the local path of the new reference.
    /// </summary>
    private void SelectFileAction()
    {
        Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
        dlg.Filter = "Image Files|*.bmp;*.jpg;*.jpeg;*.png|All Files(*.*)|*.*";
        dlg.FileName = "";

        Nullable<bool> result = dlg.ShowDialog();
        var path = dlg.FileName;
        if (result == true)
        {
            if (File.Exists(path))
            {
                if (_fieldVrDefault.ExistsInDatabase)
                {
                    _fieldVrDefault.Reload();
                }
                FieldVRDefault_Manager.SetImage(_fieldVrDefault, path);

                string p = FileReference_Manager.GetLocalFilePath(_fieldVrDefault.MapFileReference);
                MapPath = p;
            }
            else
            {
                MessageBox.Show("Could Not Find File: " + path);
            }
        }
    }

    ICommand pickExistingImageCommand;
    public ICommand PickExistingImageCommand
    {
        get
        {
            return pickExistingImageCommand ?? (pickExistingImageCommand = new DelegateCommand(PickExistingImageAction));
        }
    }

    /// <summary>
    /// The child view model receives this instance, which lets it call CopyImageFromPrescription
    /// when the user picks an existing prescription. The window opens at 920 by 440 and is
    /// resizable.
    /// </summary>
    private void PickExistingImageAction()
    {
        FieldVRDefaults_PickExisting_View_ViewModel viewModel = new FieldVRDefaults_PickExisting_View_ViewModel();
        viewModel.SetField(App, _field, this);

        App.DisplayWPFWindow(null, "Pick Map From Existing Variable Rate Prescription", System.Windows.ResizeMode.CanResizeWithGrip, new FieldVRDefaults_PickExisting_View(), viewModel, 920, 440);
    }

    /// <summary>
    /// Copies the format, JSON and map reference of an existing prescription into the default
    /// record and saves it, then reloads the whole screen through SetFieldVRDefault. A null
    /// argument is ignored.
    /// </summary>
    public void CopyImageFromPrescription(VariableRatePrescription variableRatePrescription)
    {
        if (variableRatePrescription != null)
        {
            _fieldVrDefault.PrescriptionFormat = variableRatePrescription.PrescriptionFormat;
            _fieldVrDefault.PrescriptionJson = variableRatePrescription.PrescriptionJSON;
            _fieldVrDefault.MapFileReferenceID = variableRatePrescription.MapFileReferenceID;
            _fieldVrDefault.Save();

            SetFieldVRDefault();
        }
    }

    ICommand copyNotesFromPreviousPrescriptionCommand;
    public ICommand CopyNotesFromPreviousPrescriptionCommand
    {
        get
        {
            return copyNotesFromPreviousPrescriptionCommand ?? (copyNotesFromPreviousPrescriptionCommand = new DelegateCommand(CopyNotesFromPreviousPrescriptionAction));
        }
    }

    /// <summary>
    /// Takes the notes of the first prescription, in the order FieldManager returns them, whose
    /// notes differ from "". It assigns them through DefaultNotes, so they are saved. If every
    /// prescription has empty notes, the current notes stay.
    /// </summary>
    private void CopyNotesFromPreviousPrescriptionAction()
    {
        string notes = "";

        var prescriptions = FieldManager.VariableRatePrescriptions(_field);
        foreach (var item in prescriptions)
        {
            if (item.Notes != "")
            {
                notes = item.Notes;
                break;
            }
        }

        if (notes != "")
        {
            DefaultNotes = notes;
        }
    }

#region Subscribe/UnSubscribe Events/On Events

    /// <summary>
    /// The SubscribedToEvents check stops duplicate handlers. Weak handlers keep the shared
    /// notification source from holding this view model alive.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (!SubscribedToEvents)
        {
            WeakEventManager<CREventSource, FieldVRDefault_EventArgs>.AddHandler(App.crNotificationSource, "FieldVRDefault_Event", On_FieldVRDefault_Event);
            WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.AddHandler(App.crNotificationSource, "CompanyVRLegend_Event", On_CompanyVRLegend_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, FieldVRDefault_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldVRDefault_Event", On_FieldVRDefault_Event);
            WeakEventManager<CREventSource, CompanyVRLegend_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyVRLegend_Event", On_CompanyVRLegend_Event);
        }

        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Reacts only to Update events for this field's record: it reloads the record and repopulates
    /// every displayed value. Create and Destroy events are ignored.
    /// </summary>
    public void On_FieldVRDefault_Event(object Source, FieldVRDefault_EventArgs args)
    {
        if (_fieldVrDefault != null && args.FieldID == _fieldVrDefault.FieldID)
        {
            if (args.EventTypeVerb != CREventTypeVerb.Create && args.EventTypeVerb != CREventTypeVerb.Destroy)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    _fieldVrDefault.Reload();
                    SetFieldVRDefault();
                }
            }
        }
    }

    /// <summary>
    /// Keeps Legends in step with this company's legends. Create loads the legend by ID and appends
    /// it, Update renames every entry with that ID, and Destroy removes the last entry with that
    /// ID. Events for other companies are ignored.
    /// </summary>
    private void On_CompanyVRLegend_Event(object sender, CompanyVRLegend_EventArgs e)
    {
        if (e.CompanyID == _company.CompanyID)
        {
            if (e.EventTypeVerb == CREventTypeVerb.Create)
            {
                CompanyVRLegend legend = new CompanyVRLegend(_company.DBInfo, e.CompanyVRLegendID);

                var item = new UnLinkedComboBoxTextAndIDViewModel(legend.LegendDataObject.LegendName, legend.CompanyVRLegendID);
                Legends.Add(item);
            }
            else if (e.EventTypeVerb == CREventTypeVerb.Update)
            {
                foreach (UnLinkedComboBoxTextAndIDViewModel viewModel in Legends)
                {
                    if (viewModel.ID == e.CompanyVRLegendID)
                    {
                        CompanyVRLegend legend = new CompanyVRLegend(_company.DBInfo, e.CompanyVRLegendID);
                        viewModel.Text = legend.LegendDataObject.LegendName;
                    }
                }
            }
            else if (e.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                UnLinkedComboBoxTextAndIDViewModel itemToDelete = null;
                foreach (UnLinkedComboBoxTextAndIDViewModel viewModel in Legends)
                {
                    if (viewModel.ID == e.CompanyVRLegendID)
                    {
                        itemToDelete = viewModel;
                    }
                }

                if (itemToDelete != null)
                {
                    Legends.Remove(itemToDelete);
                }
            }
        }
    }
#endregion

    /// <summary>
    /// Rebuilds the legend list: nine standard entries, then the company's legends, then a sort.
    /// The result lists Standard 2 to Standard 9, then Standard 10, then the company legends in
    /// text order.
    /// </summary>
    private void GetLegends()
    {
        ViewModelBase_Manager.ClearBindingList(Legends);

        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 2 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 3 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 4 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 5 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 6 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 7 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 8 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 9 Zone", Guid.Empty));
        Legends.Add(new UnLinkedComboBoxTextAndIDViewModel("Standard 10 Zone", Guid.Empty));

        var legends = Company_Manager.CompanyVRLegends(_company);
        foreach (CompanyVRLegend legend in legends)
        {
            var item = new UnLinkedComboBoxTextAndIDViewModel(legend.LegendDataObject.LegendName, legend.CompanyVRLegendID);
            Legends.Add(item);
        }

        // Plain text comparison would put "Standard 10 Zone" before "Standard 2 Zone" because '1'
        // sorts before '2', so that entry is pushed to the end of the standard group. A company
        // legend whose name starts with "Standard " is sorted into the standard group.
        BindingListHelper.Sort(Legends, (c1, c2) =>
        {
            bool isStandard1 = c1.Text.StartsWith("Standard ");
            bool isStandard2 = c2.Text.StartsWith("Standard ");

            if (isStandard1 && isStandard2)
            {
                // Prioritize "Standard 10 Zone" over other "Standard" items
                if (c1.Text == "Standard 10 Zone") return 1;
                if (c2.Text == "Standard 10 Zone") return -1;

                // Compare the two "Standard" strings
                return c1.Text.CompareTo(c2.Text);
            }
            
            if (isStandard1 && !isStandard2)
            {
                return -1; // "Standard" items come first
            }
            
            if (!isStandard1 && isStandard2)
            {
                return 1;  // "Standard" items come first
            }
            
            // Default comparison for non-"Standard" items
            return c1.Text.CompareTo(c2.Text);
        });
    }

    private RelayCommand<ViewModelBaseWPF> chooseLegendCommand;
    public RelayCommand<ViewModelBaseWPF> ChooseLegendCommand
    {
        get
        {
            return chooseLegendCommand ?? (chooseLegendCommand = new RelayCommand<ViewModelBaseWPF>(ChooseLegendAction));
        }
    }

    /// <summary>
    /// Applies the chosen legend. A null argument or any other view model type is ignored. Legends
    /// are loaded by display text, not by ID, and "Standard 10 Zone" uses a separate Load call. The
    /// record is saved, and the colours and visible rows updated, only when the stored colours or
    /// the zone count differ.
    /// </summary>
    private async Task ChooseLegendAction(ViewModelBaseWPF vm)
    {
        if (vm != null)
        {
            if (vm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel legendViewModel = (UnLinkedComboBoxTextAndIDViewModel)vm;

                if (_fieldVrDefault != null)
                {
                    if (_fieldVrDefault.ExistsInDatabase)
                    {
                        _fieldVrDefault.Reload();
                    }
                    var data = IFieldVRDefault_Manager.GetPrescriptionData(_fieldVrDefault);
                    if (data is VariableRatePrescription_Data_V1)
                    {
                        var vrPrescription = (VariableRatePrescription_Data_V1)data;

                        bool changed = false;

                        VariableRateLegend_Data_V1 legend;
                        if (legendViewModel.Text == "Standard 10 Zone")
                        {
                            legend = VariableRateLegend_Data_V1.Load("");
                        }
                        else
                        {
                            legend = VariableRateLegend_Data_V1.Load(legendViewModel.Text);
                        }


                        if (vrPrescription.LegendColors != legend.ToString())
                        {
                            vrPrescription.LegendColors = legend.ToString();
                            changed = true;
                        }

                        if (vrPrescription.NumberOfZones != legend.GetNumberOfZones())
                        {
                            vrPrescription.NumberOfZones = legend.GetNumberOfZones();
                            changed = true;
                        }

                        if (changed)
                        {
                            IFieldVRDefault_Manager.SetPrescriptionData(_fieldVrDefault, vrPrescription);
                            _fieldVrDefault.Save();

                            // The legend's own zone count is passed here, so choosing a 4-zone
                            // legend shows rows 1 to 4 and hides the rest.
                            SetLegend(legend, legend.GetNumberOfZones());
                        }
                    }                   
                }
            }
        }
    }

    /// <summary>
    /// Empties the legend list and disposes the generator created in SetField before the base class
    /// cleanup runs.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(Legends);
        _vrDefaultGenerator.Dispose();
        base.Dispose();
    }
}
