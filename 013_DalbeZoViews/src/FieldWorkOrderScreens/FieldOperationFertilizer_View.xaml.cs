/*
 * Shows one fertilizer of a field operation as read-only text and offers edit and delete actions
 * for it. SetFieldOperationFertilizer fills FertilizerName and a combined rate-and-unit string
 * from the entity; these setters only notify the view and never save. The edit command reloads the
 * entity and opens the fertilizer editor in its own window over the same entity object, and
 * changes are saved there. Refresh reloads the entity and copies its values again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens;

/// <summary>
/// Interaction logic for FieldOperationFertilizer_View.xaml
/// </summary>
public partial class FieldOperationFertilizer_View : UserControl
{
    public FieldOperationFertilizer_View()
    {
        InitializeComponent();
    }
}

public class FieldOperationFertilizer_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// Set only in SetFieldOperationFertilizer. The command bodies use App, clientDeviceUser and
    /// the entity, so setup has to come first.
    /// </summary>
    DBInfo? dbinfo;
    ClientDeviceUser? clientDeviceUser;

    public FieldOperationFertilizer? FieldOperationFertilizer { get; set; }

    /// <summary>
    /// Reports FieldOperationFertilizerID copied from the entity; it stays Guid.Empty before setup.
    /// </summary>
    public override Guid ID
    { get { return FieldOperationFertilizerID; } }

    public Guid FieldOperationFertilizerID = Guid.Empty;



    private bool isSelected = false;

    /// <summary>
    /// Only stores the flag and notifies; selecting an item has no other effect here.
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

    private string fertilizerName = "";
    public string FertilizerName
    {
        get => fertilizerName;
        set
        {
            fertilizerName = value;
            RaisePropertyChanged("FertilizerName");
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

    public FieldOperationFertilizer_View_ViewModel()
    {
        SourceScreen = Guid.NewGuid();
    }

    public void SetFieldOperationFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationFertilizer fieldOperationFertilizer)
    {

        this.App = app;
        this.dbinfo = fieldOperationFertilizer.DBInfo;
        this.clientDeviceUser = clientDeviceUser;
        FieldOperationFertilizer = fieldOperationFertilizer;
        FieldOperationFertilizerID = fieldOperationFertilizer.FieldOperationFertilizerID;

        FertilizerName = fieldOperationFertilizer.Fertilizer.FertilizerName;
        // Joins the number and the unit with one space: a stored 12.5 with unit "kg" shows "12.5
        // kg". An empty unit leaves a trailing space.
        Rate = fieldOperationFertilizer.Rate.ToString() + " " + fieldOperationFertilizer.RateUnit;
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
    /// A new command is built on each read of the getter. It reloads the entity so the editor
    /// starts from stored values. The editor is handed the same entity instance, so its saves
    /// change the object this view model holds, but the strings shown here change only after
    /// Refresh.
    /// </summary>
    public ICommand EditFertilizerCommand
    {
        get
        {
            return new DelegateCommand
            (
               async () =>
               {

                   FieldOperationFertilizer.Reload();

                   var fieldEditFlo = new FieldOperationFertilizer_Editor_ViewModel();
                   fieldEditFlo.SetFieldOperationFertilizer(App, clientDeviceUser, FieldOperationFertilizer);
                   // Opens the editor as a fixed-size 600 by 600 window, passing this view's
                   // TabbedView along with a fresh editor view and its view model.
                   App.DisplayWPFWindow(TabbedView, true, "Edit Fertilizer (With Seed)", ResizeMode.NoResize, new FieldOperationFertilizer_Editor_View(), fieldEditFlo, 600, 600);


               }
            );
        }
    }
    /// <summary>
    /// The entity's Delete runs only on Yes; No or closing the dialog leaves everything as is. This
    /// view model keeps its entity reference and strings either way.
    /// </summary>
    public ICommand DeleteFertilizerCommand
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
                           "Are you sure you want to delete this fertilizer?",
                           "Confirm Delete!",
                           MessageBoxButton.YesNo
                       )
                       == MessageBoxResult.Yes
                   )
                       FieldOperationFertilizer.Delete();
               }
            );
        }
    }

    /// <summary>
    /// Reload comes before setup so the displayed strings reflect what is currently stored.
    /// </summary>
    public override void Refresh()
    {
        FieldOperationFertilizer.Reload();
        SetFieldOperationFertilizer(App, clientDeviceUser, FieldOperationFertilizer);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void RefreshChildTabbedViews()
    {
    }

}
