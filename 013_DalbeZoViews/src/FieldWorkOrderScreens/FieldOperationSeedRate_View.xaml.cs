/*
 * Shows one seed rate entry of a field operation as read-only text and offers edit and delete
 * actions. SetFieldOperationSeedRate copies the crop-and-variety text and a combined rate-and-unit
 * string from the entity into notifying properties that never save. The edit command reloads the
 * entity and opens the seed rate editor in its own window over the same entity object, where
 * changes are saved. Refresh reloads the entity and copies its values again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens;

/// <summary>
/// Interaction logic for FieldOperationSeedRate_View.xaml
/// </summary>
public partial class FieldOperationSeedRate_View : UserControl
{
    public FieldOperationSeedRate_View()
    {
        InitializeComponent();
    }
}

public class FieldOperationSeedRate_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// Set only in setup. The commands and Refresh use App, clientDeviceUser and the entity, so
    /// SetFieldOperationSeedRate has to run first.
    /// </summary>
    DBInfo? dbinfo;
    ClientDeviceUser? clientDeviceUser;

    public FieldOperationSeedRate? FieldOperationSeedRate { get; set; }

    /// <summary>
    /// Reports FieldOperationSeedRateID from the entity; it stays Guid.Empty before setup.
    /// </summary>
    public override Guid ID
    { get { return FieldOperationSeedRateID; } }

    public Guid FieldOperationSeedRateID = Guid.Empty;



    private bool isSelected = false;

    /// <summary>
    /// Only stores the flag and notifies.
    /// </summary>
    public bool IsSelected
    {
        get => isSelected;
        set
        {
            isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    private string cropVariety = "";
    public string CropVariety
    {
        get => cropVariety;
        set
        {
            cropVariety = value;
            RaisePropertyChanged("CropVariety");
        }
    }
    private string rate = "";
    public string Rate
    {
        get => rate;
        set
        {
            rate = value;
            RaisePropertyChanged("Rate");
        }
    }

    public FieldOperationSeedRate_View_ViewModel()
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



        // Reads CropAndVarietyString directly from the entity, whereas the editor reads it through
        // CropPlantingVariety with a fallback to an empty string.
        CropVariety = fieldOperationSeedRate.CropAndVarietyString;
        // Number and unit are joined with one space, so a stored 80 with unit "u" shows "80 u". An
        // empty unit leaves a trailing space.
        Rate = fieldOperationSeedRate.Rate.ToString() + " " + fieldOperationSeedRate.RateUnit;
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
    /// A new command is built on each read. It reloads the entity, then gives the same instance to
    /// a fresh editor view model, so the editor's saves change the object held here, but this
    /// view's strings update only after Refresh.
    /// </summary>
    public ICommand EditSeedRateCommand
    {
        get
        {
            return new DelegateCommand
            (
               async () =>
               {

                   FieldOperationSeedRate.Reload();

                   var fieldEditFlo = new FieldOperationSeedRate_Editor_ViewModel();
                   fieldEditFlo.SetFieldOperationSeedRate(App, clientDeviceUser, FieldOperationSeedRate);
                   // Opens the editor as a fixed-size 600 by 200 window, passing this view's
                   // TabbedView along with a fresh editor view.
                   App.DisplayWPFWindow(TabbedView, true, "Edit Seed Rate", ResizeMode.NoResize, new FieldOperationSeedRate_Editor_View(), fieldEditFlo, 600, 200);



               }
            );
        }
    }
    /// <summary>
    /// The entity's Delete runs only when the answer is Yes. The view model keeps its entity
    /// reference and strings afterwards.
    /// </summary>
    public ICommand DeleteSeedRateCommand
    {
        get
        {
            return new DelegateCommand
            (
               async () =>
               {
                   if (
                       MessageBox.Show
                       (
                           "Are you sure you want to delete this blend?",
                           "Confirm Delete!",
                           MessageBoxButton.YesNo
                       )
                       == MessageBoxResult.Yes
                   )
                       FieldOperationSeedRate.Delete();
               }
            );
        }
    }

    /// <summary>
    /// Reload comes before setup so the displayed strings reflect current stored values.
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
