/*
 * Backs one row of the grid of price lists that apply to a farm's fertilizer prices. It turns a
 * PriceListPermission into display text and four style flags, of which only one is ever true.
 * SetPriceListPermission fills the permission and price list that the flags and texts read.
 * ViewPriceListCommand then opens that price list in the editor through the injected
 * PriceListEditor_TabNavigator.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System.Windows;
using DalbeZo.Views.MainWPF.TabbedView;


namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices;


/// <summary>
/// Bound to the datagrid listing the applicable PriceLists
/// </summary>
[SRDITransient]
public class FarmSingleFertilizerPrices_PriceList_ViewModel : ViewModelBase
{
    private PriceListEditor_TabNavigator priceListEditorTabNavigator;

    /// <summary>
    /// Public field holding the permission's price list. The flags, the display texts and the
    /// command all read it.
    /// </summary>
    public PriceList priceList;
    private PriceListPermission _priceListPermission;
    private readonly ClientDeviceUser _clientDeviceUser;

    /// <summary>
    /// Only the navigator is injected here; the row's data arrives later through
    /// SetPriceListPermission.
    /// </summary>
    public FarmSingleFertilizerPrices_PriceList_ViewModel(PriceListEditor_TabNavigator priceListEditorTabNavigator)
    {
        this.priceListEditorTabNavigator = priceListEditorTabNavigator;

        _priceListDescription = "";
        _scope = "";
        _priceListEnabled = "";
        _priceListStatus = "";
    }

    public override Type WPFViewType()
    {
        return typeof(FarmSingleFertilizerPrices_PriceList_View);
    }


    private string _priceListDescription;
    public string PriceListDescription
    {
        get { return _priceListDescription; }
        set { _priceListDescription = value;
            RaisePropertyChanged(nameof(PriceListDescription));
        }
    }

    private string _scope;
    public string Scope
    {
        get { return _scope; }
        set { _scope = value;
            RaisePropertyChanged(nameof(Scope));
        }
    }

    private string _priceListEnabled;
    public string PriceListEnabled
    {
        get { return _priceListEnabled; }
        set { _priceListEnabled = value;
            RaisePropertyChanged(nameof(PriceListEnabled));
        }
    }

    private string _priceListStatus;
    public string PriceListStatus
    {
        get { return _priceListStatus; }
        set { _priceListStatus = value;
            RaisePropertyChanged(nameof(PriceListStatus));
        }
    }

    /// <summary>
    /// Exactly one of the four flags is true for any combination. A disabled permission gives
    /// DisabledPriceList. An enabled permission on an inactive list gives InactivePriceList. An
    /// enabled permission on an active list gives DefaultPriceList or RegularPriceList, depending
    /// on the list's DefaultPriceList value.
    /// </summary>
    public bool RegularPriceList
    {
        get
        {
            return !priceList.DefaultPriceList && priceList.Active && _priceListPermission.Active;
        }
    }

    public bool DefaultPriceList
    {
        get
        {
            return priceList.DefaultPriceList && priceList.Active && _priceListPermission.Active;
        }
    }

    public bool DisabledPriceList
    {
        get
        {
            return !_priceListPermission.Active;
        }
    }

    public bool InactivePriceList
    {
        get
        {
            return _priceListPermission.Active && !priceList.Active;
        }
    }

    #region "Relay Commands"


    public ICommand ViewPriceListCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                priceListEditorTabNavigator.DisplayPriceListEditor(TabbedView, priceList);
            });
        }
    }

    #endregion

    #region "Set PriceList Permission"

    public void SetPriceListPermission(CropRecordsApp app, ClientDeviceUser clientDeviceUser, PriceListPermission priceListPermission)
    {
        App = app;
        _priceListPermission = priceListPermission;
        priceList = priceListPermission.PriceList;
        PriceListDescription = priceList.Description;
        Scope = priceList.OwnerName;
        // Permission and list state are shown as fixed words. For example, an enabled permission
        // on an inactive list shows "Enabled" and "In-Active".
        PriceListEnabled = priceListPermission.Active ? "Enabled" : "Disabled";
        PriceListStatus = priceList.Active ? "Active" : "In-Active";
        // The four flags are computed properties with no setters. Their changes must therefore be
        // raised here, after the fields they read have been replaced.
        RaisePropertyChanged(nameof(RegularPriceList));
        RaisePropertyChanged(nameof(DefaultPriceList));
        RaisePropertyChanged(nameof(DisabledPriceList));
        RaisePropertyChanged(nameof(InactivePriceList));
    }

    #endregion


}
