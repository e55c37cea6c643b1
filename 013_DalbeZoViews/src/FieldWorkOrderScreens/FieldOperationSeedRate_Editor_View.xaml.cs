/*
 * Edits the rate and rate unit of one seed rate entry of a field operation, saving each accepted
 * change to the entity at once. SetFieldOperationSeedRate must run first. It stores the app,
 * database info and user, shows the crop and variety text as a display-only name, copies the rate
 * and unit, and fills the unit combo box list. The Rate and RateUnit setters and
 * ChooseRateUnitCommand then write changes into the entity and call Save. Refresh reloads the
 * entity and repeats the setup.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens;

/// <summary>
/// Interaction logic for FieldOperationSeedRate_Editor_View.xaml
/// </summary>
public partial class FieldOperationSeedRate_Editor_View : UserControl
{
    public FieldOperationSeedRate_Editor_View()
    {
        InitializeComponent();
    }
}

public class FieldOperationSeedRate_Editor_ViewModel : ViewModelBase
{
    /// <summary>
    /// Copied from the entity in setup; LoadRateUnits reads the unit list through it.
    /// </summary>
    DBInfo dbinfo;
    /// <summary>
    /// Kept only so Refresh can pass it back into SetFieldOperationSeedRate.
    /// </summary>
    ClientDeviceUser clientDeviceUser;

    /// <summary>
    /// Null until setup. While it is null, the Rate and RateUnit setters update the display but do
    /// not save.
    /// </summary>
    public FieldOperationSeedRate? FieldOperationSeedRate { get; set; }

    public override Type WPFViewType()
    {
        return typeof(FieldOperationSeedRate_Editor_View);
    }

    /// <summary>
    /// Reports FieldOperationSeedRateID copied from the entity; it stays Guid.Empty before setup.
    /// </summary>
    public override Guid ID
    {
        get { return FieldOperationSeedRateID; }
    }

    public Guid FieldOperationSeedRateID = Guid.Empty;

    private string cropVarietyName = "";
    /// <summary>
    /// Display only: the setter notifies and never writes to the entity.
    /// </summary>
    public string CropVarietyName
    {
        get => cropVarietyName;
        set
        {
            cropVarietyName = value;
            RaisePropertyChanged("CropVarietyName");
        }
    }

    private string rate = "";
    /// <summary>
    /// Text is always kept and announced. Only a value double.TryParse accepts (current culture)
    /// that differs from the stored rate is saved. For example, "80" over a stored 75 saves 80;
    /// "75.0" over 75 saves nothing; "x" is shown but not saved.
    /// </summary>
    public string Rate
    {
        get => rate;
        set
        {
            rate = value;
            RaisePropertyChanged("Rate");
            if (FieldOperationSeedRate is not null)
            {
                var parsed = 0.0;
                if (double.TryParse(rate, out parsed))
                    if (FieldOperationSeedRate.Rate != parsed)
                    {
                        FieldOperationSeedRate.Rate = parsed;
                        FieldOperationSeedRate.Save();
                    }
            }
        }
    }

    /// <summary>
    /// Combo box choices, cleared and rebuilt by LoadRateUnits on each setup.
    /// </summary>
    public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

    private string rateUnit = "";
    /// <summary>
    /// Exact string comparison: any different text, including an empty one, is written to the
    /// entity and saved.
    /// </summary>
    public string RateUnit
    {
        get => rateUnit;
        set
        {
            rateUnit = value;
            RaisePropertyChanged("RateUnit");
            if (FieldOperationSeedRate is not null)
                if (FieldOperationSeedRate.RateUnit != rateUnit)
                {
                    FieldOperationSeedRate.RateUnit = rateUnit;
                    FieldOperationSeedRate.Save();
                }
        }
    }

    public FieldOperationSeedRate_Editor_ViewModel()
    {
        SourceScreen = Guid.NewGuid();
    }

    public void SetFieldOperationSeedRate(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationSeedRate fieldOperationSeedRate)
    {
        this.App = app;
        this.dbinfo = fieldOperationSeedRate.DBInfo;
        this.clientDeviceUser = clientDeviceUser;
        FieldOperationSeedRate = fieldOperationSeedRate;

        FieldOperationSeedRateID = fieldOperationSeedRate.FieldOperationSeedRateID;

        // The null-conditional and ?? give an empty string when there is no CropPlantingVariety or
        // its text is null, so the display never receives null.
        CropVarietyName = fieldOperationSeedRate.CropPlantingVariety?.CropAndVarietyPlantedString ?? "";

        // Fills the backing field and notifies by hand, bypassing the setter so loading the stored
        // value does not go through the save path.
        rate = fieldOperationSeedRate.Rate.ToString();
        RaisePropertyChanged("Rate");

        rateUnit = fieldOperationSeedRate.RateUnit;
        RaisePropertyChanged("RateUnit");

        LoadRateUnits();
    }

    /// <summary>
    /// Reads the unit list from FertilizerRateUnits, the same source the fertilizer editor uses.
    /// The list is cleared first so a repeated setup does not duplicate entries.
    /// </summary>
    private void LoadRateUnits()
    {
        ViewModelBase_Manager.ClearBindingList(RateUnits);

        foreach (var unit in CropRecordsClientDB.Common.FertilizerRateUnits(dbinfo))
        {
            this.RateUnits.Add(new UnLinkedComboBoxTextViewModel(unit.Unit));
        }
    }

    public override void SubscribeEvents()
    {
        if (SubscribedToEvents)
        {
        }
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// A new command is built on each read. A text combo item sends its text through the RateUnit
    /// setter, which saves only on a change; a null argument or any other item type does nothing.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF?> ChooseRateUnitCommand
    {
        get
        {
            return
            new RelayCommand<ViewModelBaseWPF?>
            (
               async (ViewModelBaseWPF? viewModelBase) =>
               {
                   if (viewModelBase is UnLinkedComboBoxTextViewModel)
                   {
                       var vm = viewModelBase as UnLinkedComboBoxTextViewModel;
                       RateUnit = vm.Text;
                   }
               }
            );
        }
    }
    /// <summary>
    /// Reload runs before setup so the fields and the unit list reflect stored data.
    /// </summary>
    public override void Refresh()
    {
        FieldOperationSeedRate.Reload();
        SetFieldOperationSeedRate(App, clientDeviceUser, FieldOperationSeedRate);
    }

    public override void Dispose()
    {
        base.Dispose();
    }
    public override void RefreshChildTabbedViews()
    {
    }
}
