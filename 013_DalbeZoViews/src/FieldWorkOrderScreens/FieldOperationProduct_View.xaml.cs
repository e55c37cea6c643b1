/*
 * Shows one product entry of a field operation as read-only text with edit and delete commands.
 * SetFieldOperationProduct copies the herbicide name, the rate with its rate type, the notes, the
 * rainfast hours and the herbicide group into notifying string properties. None of these setters
 * write back to the entity. Unlike the fertilizer and seed rate views, both commands are created
 * lazily on first read and cached. Deleting asks for confirmation, and Refresh reloads the entity
 * and copies its values again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens;

/// <summary>
/// Interaction logic for FieldOperationProduct_View.xaml
/// </summary>
public partial class FieldOperationProduct_View : UserControl
{
    public FieldOperationProduct_View()
    {
        InitializeComponent();
    }
}

public class FieldOperationProduct_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// Set only by SetFieldOperationProduct, which must run before Refresh or the delete action,
    /// since both dereference the entity.
    /// </summary>
    DBInfo? dbinfo;
    ClientDeviceUser? clientDeviceUser;

    public FieldOperationProduct? FieldOperationProduct { get; set; }

    /// <summary>
    /// Reports FieldOperationProductID copied from the entity; it stays Guid.Empty before setup.
    /// </summary>
    public override Guid ID
    { get { return FieldOperationProductID; } }

    public Guid FieldOperationProductID = Guid.Empty;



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


    private string productName = "";
    public string ProductName
    {
        get => productName;
        set
        {
            productName = value;
            RaisePropertyChanged("ProductName");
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
    private string hoursRainfast = "";
    public string HoursRainfast
    {
        get => hoursRainfast;
        set
        {
            hoursRainfast = value;
            RaisePropertyChanged("HoursRainfast");
        }
    }
    private string herbicideGroup = "";
    public string HerbicideGroup
    {
        get => herbicideGroup;
        set
        {
            herbicideGroup = value;
            RaisePropertyChanged("HerbicideGroup");
        }
    }
    private string notes = "";
    public string Notes
    {
        get => notes;
        set
        {
            notes = value;
            RaisePropertyChanged("Notes");
        }
    }

    public FieldOperationProduct_View_ViewModel()
    {
        SourceScreen = Guid.NewGuid();

    }

    /// <summary>
    /// Copies every displayed value from the entity. Because Refresh calls this again after Reload,
    /// no display field holds state that is not rebuilt from the entity.
    /// </summary>
    public void SetFieldOperationProduct(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationProduct fieldOperationProduct)
    {
        this.App = app;
        this.dbinfo = fieldOperationProduct.DBInfo;
        this.clientDeviceUser = clientDeviceUser;

        FieldOperationProduct = fieldOperationProduct;
        FieldOperationProductID = fieldOperationProduct.FieldOperationProductID;

        // The display name comes from the entity's HerbicideName.
        ProductName = fieldOperationProduct.HerbicideName;
        // Joins the number and the rate type with one space, so a Rate of 1.5 with a RateType of
        // "L" displays as "1.5 L".
        Rate = fieldOperationProduct.Rate.ToString() + " " + fieldOperationProduct.RateType;
        Notes = fieldOperationProduct.Notes;
        // Assigned as is with no formatting, unlike Rate.
        HoursRainfast = fieldOperationProduct.HoursRainFast;
        HerbicideGroup = fieldOperationProduct.HerbicideGroup;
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
    /// Lazy cache: the command is created on the first read and the same instance is returned
    /// afterwards.
    /// </summary>
    private ICommand? editProductCommand;
    public ICommand EditProductCommand
    {
        get
        {
            return
                editProductCommand
                ?? (
                    editProductCommand = new DelegateCommand(EditProductAction)
                );
        }
    }

    void EditProductAction()
    {
    }

    /// <summary>
    /// Same lazy caching as the edit command.
    /// </summary>
    private ICommand? deleteProductCommand;
    public ICommand DeleteProductCommand
    {
        get
        {
            return
                deleteProductCommand
                ?? (
                    deleteProductCommand = new DelegateCommand(DeleteProductAction)
                );
        }
    }

    /// <summary>
    /// The entity's Delete is called only when the user answers Yes. The view model's strings and
    /// entity reference are left in place either way.
    /// </summary>
    void DeleteProductAction()
    {
        if (
    MessageBox.Show
    (
        "Are you sure you want to delete this product?",
        "Confirm Delete!",
        MessageBoxButton.YesNo
    )
    == MessageBoxResult.Yes
)
        {
            FieldOperationProduct.Delete();
        }
    }

    /// <summary>
    /// Reload first, then re-run setup so every display string reflects what is stored.
    /// </summary>
    public override void Refresh()
    {
        FieldOperationProduct.Reload();
        SetFieldOperationProduct(App, clientDeviceUser, FieldOperationProduct);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void RefreshChildTabbedViews()
    {
    }
}
