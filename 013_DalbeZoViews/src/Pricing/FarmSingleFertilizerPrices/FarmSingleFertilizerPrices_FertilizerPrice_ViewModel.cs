/*
 * Holds the display values for one fertilizer or blend fertilizer price row on a farm's price
 * screen, and opens the full price editor for that price. A caller first runs SetFertilizerPrice
 * or SetBlendFertilizerPrice, which stores the product and then passes on to SetPrice. SetPrice
 * keeps the farm, user and ProductPrice, and turns the price into display strings and a
 * current-price flag. ViewFertilizerPriceCommand later reuses the stored farm, product and price
 * to open the editor through the injected PriceEditor_TabNavigator.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System.Windows;
using DalbeZo.Views.MainWPF.TabbedView;


namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices;


[SRDITransient]
public class FarmSingleFertilizerPrices_FertilizerPrice_ViewModel : ViewModelBase
{
    private PriceEditor_TabNavigator priceEditorTabNavigator;

    /// <summary>
    /// Each entry method sets only its own product field. The command below tests each field for
    /// null to choose which editor overload to call.
    /// </summary>
    private Fertilizer _fertilizer;
    private BlendFertilizer _blendFertilizer;
    private ProductPrice _productPrice;
    private ClientDeviceUser _clientDeviceUser;
    private Farm_Desktop _farm;

    public FarmSingleFertilizerPrices_FertilizerPrice_ViewModel(PriceEditor_TabNavigator priceEditorTabNavigator)
    {
        this.priceEditorTabNavigator = priceEditorTabNavigator;

        // The strings start empty rather than null, so bindings show blank text before SetPrice
        // runs.
        _fertilizerName = "";
        _bestPrice = "";
        priceValidFor = "";
        _supplier = "";
        _priceListDescription = "";
    }

    public override Type WPFViewType()
    {
        return typeof(FarmSingleFertilizerPrices_FertilizerPrice_View);
    }

    private string _fertilizerName;
    public string FertilizerName
    {
        get { return _fertilizerName; }
        set { _fertilizerName = value;
            RaisePropertyChanged(nameof(FertilizerName));
        }
    }


    private string _bestPrice;
    public string BestPrice
    {
        get { return _bestPrice; }
        set { _bestPrice = value;
            RaisePropertyChanged(nameof(BestPrice));
        }
    }


    private string priceValidFor;
    public string PriceValidFor
    {
        get { return priceValidFor; }
        set { priceValidFor = value;
            RaisePropertyChanged(nameof(PriceValidFor));
        }
    }


    private string _supplier;
    public string Supplier
    {
        get { return _supplier; }
        set { _supplier = value;
            RaisePropertyChanged(nameof(Supplier));
        }
    }

    private bool _currentPrice;
    public bool CurrentPrice
    {
        get { return _currentPrice; }
        set { _currentPrice = value;
            RaisePropertyChanged(nameof(CurrentPrice));
        }
    }

    private string _priceListDescription;
    public string PriceListDescription
    {
        get { return _priceListDescription; }
        set { _priceListDescription = value;
            RaisePropertyChanged(nameof(PriceListDescription));
        }
    }

    #region "Set Price"



    /// <summary>
    /// From the blendfertilizer grid
    /// </summary>
    public void SetBlendFertilizerPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, BlendFertilizer blendFertilizer, Farm_Desktop farm, ProductPrice productPrice)
    {
        _blendFertilizer = blendFertilizer;
        FertilizerName = blendFertilizer.FertilizerName;
        SetPrice(app, clientDeviceUser, farm, productPrice);
    }

    /// <summary>
    /// From the fertilizer grid
    /// </summary>
    public void SetFertilizerPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Fertilizer fertilizer, Farm_Desktop farm, ProductPrice productPrice)
    {
        _fertilizer = fertilizer;
        FertilizerName = fertilizer.FertilizerName;
        SetPrice(app, clientDeviceUser, farm, productPrice);
    }

    /// <summary>
    /// This is the shared tail of both entry methods. If it is called directly on a fresh instance,
    /// neither product field is set, and ViewFertilizerPriceCommand then does nothing.
    /// </summary>
    public void SetPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, ProductPrice productPrice)
    {
        App = app;
        _productPrice = productPrice;
        _clientDeviceUser = clientDeviceUser;
        _farm = farm;

        var formatted = productPrice.Price.ToString();
        // A zero price shows as blank. Otherwise the number and unit are joined: for example,
        // Price 412.5 with unit "$/tonne" gives "412.5 $/tonne".
        BestPrice = string.Compare(formatted, "0") == 0 ? "" : formatted + " " + productPrice.PriceUnit;
        // The validity range is also hidden for a zero price, so such a row shows neither a price
        // nor dates.
        PriceValidFor = productPrice.Price == 0 ? "" : productPrice.DateRangeString;

        

        var now = DateTime.Now;
        // This is true only when the current local time falls between DateFrom and DateTo, with
        // both ends inclusive.
        CurrentPrice = productPrice.DateFrom <= now && productPrice.DateTo >= now;
        // Writes the backing field and raises the change by hand. It falls back to an empty string
        // when there is no price list or no description.
        _priceListDescription = productPrice?.PriceList?.Description ?? "";
        RaisePropertyChanged(nameof(PriceListDescription));

    }


    #endregion

    #region "Relay Commands"


    public ICommand ViewFertilizerPriceCommand
    {
        get
        {
            // A new command object is built on each read. It passes the TabbedView property along
            // with the stored farm and price.
            return new DelegateCommand(async () =>
            {
                if(_fertilizer != null)
                    priceEditorTabNavigator.DisplayPriceEditor(TabbedView, _farm, _fertilizer, _productPrice);
                // The two checks are independent, so the editor opens once for each product field
                // that is set.
                if (_blendFertilizer != null)
                    priceEditorTabNavigator.DisplayPriceEditor(TabbedView, _farm, _blendFertilizer, _productPrice);
            });
        }
    }


    #endregion

}
