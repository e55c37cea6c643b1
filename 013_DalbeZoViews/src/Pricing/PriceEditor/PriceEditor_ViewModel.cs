/*
 * Edits one ProductPrice for a fertilizer or blend fertilizer on a farm and writes each edited
 * field straight back to storage. SetFertilizerProductPrice or SetBlendFertilizerProductPrice sets
 * the product name and then calls SetProductPrice. SetProductPrice stores the price and fills
 * every bound property through its backing field, so nothing is saved while loading. After that,
 * each editable setter reloads the price, compares, and saves only a changed value; list price,
 * discount and the calculate flag may also recalculate Price. Date modes and years are mapped
 * between combo-box text and ProductPriceDateTypeEnum, and commands open the price list editor or
 * delete the price.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Extensions.Logging;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;


namespace DalbeZo.Views.Pricing.PriceEditor;


/// <summary>
/// An Implementation of a custom viewmodel for the pricing app.
/// </summary>
[SRDITransient]
public class PriceEditor_ViewModel : ViewModelBase
{
    /// <summary>
    /// Used only to log failures in the DateFromYear and DateToYear setters.
    /// </summary>
    private readonly ILogger<PriceEditor_ViewModel> logger;
    private PriceListEditor_TabNavigator priceListEditorTabNavigator;

    private Farm_Desktop _farm1;
    /// <summary>
    /// Every editable setter dereferences this field. None of them may run before SetProductPrice
    /// has assigned it.
    /// </summary>
    private ProductPrice _productPrice;


    public PriceEditor_ViewModel(ILogger<PriceEditor_ViewModel> logger, PriceListEditor_TabNavigator priceListEditorTabNavigator)
    {
        this.logger = logger;
        this.priceListEditorTabNavigator = priceListEditorTabNavigator;

        // Fields are set directly here because going through the setters would dereference
        // _productPrice while it is still null.
        _farmName = "";
        productName = "";
        priceListName = "";
        description = "";
        _priceUnit = "";

        PriceUnits = new BindingList<UnLinkedComboBoxTextViewModel>();
        DateYears = new BindingList<UnLinkedComboBoxTextViewModel>();

        // The default modes and dates follow the current date until SetDateFrom and SetDateTo
        // replace them with the stored values.
        dateFromMode = "Date";
        dateFromYear = DateTime.Now.Year.ToString();

        dateToMode = "Date";
        _dateToYear = DateTime.Now.Year.ToString();

        _dateFrom = DateTime.Now;
        dateTo = DateTime.Now;
    }

    public override Type WPFViewType()
    {
        return typeof(PriceEditor_View);
    }

    #region Mandatory Fields

    private string _farmName;
    public string FarmName
    {
        get { return _farmName; }
        set { _farmName = value; RaisePropertyChanged(nameof(FarmName)); }
    }

    private string productName;
    public string ProductName
    {
        get { return productName; }
        set { productName = value; RaisePropertyChanged(nameof(ProductName)); }
    }

    private string priceListName;
    public string PriceListName
    {
        get { return priceListName; }
        set { priceListName = value; RaisePropertyChanged(nameof(PriceListName)); }
    }


    private string description;
    public string Description
    {
        get { return description; }
        set
        {
            // This pattern is shared by the editable setters. They store and raise first, then
            // reload the ProductPrice, then write and Save only when the stored value differs, so
            // setting an unchanged value does not save.
            description = value;
            RaisePropertyChanged(nameof(Description));
            _productPrice.Reload();
            if (_productPrice.Description != description)
            {
                _productPrice.Description = description;
                _productPrice.Save();
            }
        }
    }

    private double _listPrice;
    public double ListPrice
    {
        get { return _listPrice; }
        set
        {
            _listPrice = value;
            RaisePropertyChanged(nameof(ListPrice));
            _productPrice.Reload();
            if (_productPrice.ListPrice != _listPrice)
            {
                _productPrice.ListPrice = _listPrice;
                // With CalculatePrice on, Price is recalculated from the new list price and copied
                // into _price directly. This updates the view without running the Price setter and
                // its own save, and the one Save below persists both values.
                if (CalculatePrice)
                {
                    _productPrice.Recalculateprice();
                    _price = _productPrice.Price;
                    RaisePropertyChanged(nameof(Price));
                }
                _productPrice.Save();
            }
        }
    }

    private double _discount;
    public string Discount
    {
        // Shown with up to two decimals and a percent sign. For example, 12.5 shows as "12.5 %"
        // and 10 shows as "10 %".
        get { return _discount.ToString("0.##") + " %"; }
        set
        {
            // Strips any percent sign so the displayed form parses back: "12.5 %" becomes "12.5".
            // Text that does not parse is ignored, with no change raised and nothing saved.
            var cleanstring = value.Replace("%", "").Trim();
            if (double.TryParse(cleanstring, out var result))
            {
                _discount = result;
                RaisePropertyChanged(nameof(Discount));
                _productPrice.Reload();
                if (_productPrice.Discount != _discount)
                {
                    _productPrice.Discount = _discount;
                    if (CalculatePrice)
                    {
                        _productPrice.Recalculateprice();
                        _price = _productPrice.Price;
                        RaisePropertyChanged(nameof(Price));
                    }
                    _productPrice.Save();
                }
            }
        }
    }

    private double _price;
    public double Price
    {
        get { return _price; }
        set
        {
            _price = value;
            RaisePropertyChanged(nameof(Price));
            _productPrice.Reload();
            if (_productPrice.Price != _price)
            {
                _productPrice.Price = _price;
                _productPrice.Save();
            }
        }
    }

    private string _priceUnit;
    public string PriceUnit
    {
        get { return _priceUnit; }
        set
        {
            _priceUnit = value;
            RaisePropertyChanged(nameof(PriceUnit));
            _productPrice.Reload();
            if (_productPrice.PriceUnit != _priceUnit)
            {
                _productPrice.PriceUnit = _priceUnit;
                _productPrice.Save();
            }
        }
    }

    private bool _calculatePrice;
    public bool CalculatePrice
    {
        get { return _calculatePrice; }
        set
        {
            _calculatePrice = value;
            RaisePropertyChanged(nameof(CalculatePrice));
            _productPrice.Reload();
            if (_productPrice.CalculatePrice != _calculatePrice)
            {
                _productPrice.CalculatePrice = _calculatePrice;
                // Only switching the flag on recalculates Price. Switching it off keeps the
                // current Price as stored.
                if (CalculatePrice)
                {
                    _productPrice.Recalculateprice();
                    _price = _productPrice.Price;
                    RaisePropertyChanged(nameof(Price));
                }
                _productPrice.Save();
            }
        }
    }

    /// <summary>
    /// Binding list for the price units *tie to combobox
    /// </summary>
    public BindingList<UnLinkedComboBoxTextViewModel> PriceUnits { get; set; }


    /// <summary>
    /// Binding list for the price years *tie to combobox
    /// </summary>
    public BindingList<UnLinkedComboBoxTextViewModel> DateYears { get; set; }


    private string dateFromMode;
    public string DateFromMode
    {
        get { return dateFromMode; }
        set
        {
            dateFromMode = value;
            RaisePropertyChanged(nameof(DateFromMode));
            _productPrice.Reload();
            // Text that matches no case leaves newmode at NoEndDate.
            var newmode = ProductPriceDateTypeEnum.NoEndDate;
            switch (dateFromMode)
            {
                case "No Start Date": newmode = ProductPriceDateTypeEnum.NoStartDate; break;
                case "Date": newmode = ProductPriceDateTypeEnum.Date; break;
                case "Fall": newmode = ProductPriceDateTypeEnum.FallFertilizer; break;
                case "Spring": newmode = ProductPriceDateTypeEnum.SpringFertilizer;break;
            }
            if (_productPrice.DateFromSelectionMode != newmode)
            {
                _productPrice.DateFromSelectionMode = newmode;
                _productPrice.Save();
            }
            // Re-reads the mode, date and year from the price, so all three date-from properties
            // agree with what was stored.
            SetDateFrom(_productPrice);
        }
    }

    private string dateFromYear;
    public string DateFromYear
    {
        get { return dateFromYear; }
        set
        {
            dateFromYear = value;
            RaisePropertyChanged(nameof(DateFromYear));
            // Only the year is replaced; the stored month, day and time are kept, and the result
            // is tagged UTC. There is no reload or equality check, so every parsable year is
            // saved. A day that does not exist in the new year, such as 29 February moved to a
            // non-leap year, makes the DateTime constructor throw; this is logged and the stored
            // date is left unchanged.
            if (int.TryParse(dateFromYear, out var result))
            {
                var tempdate = _productPrice.DateFrom;
                try
                {
                    _productPrice.DateFrom = new DateTime(result, tempdate.Month, tempdate.Day, tempdate.Hour, tempdate.Minute, tempdate.Second, DateTimeKind.Utc);
                    _productPrice.Save();
                }
                catch (Exception ex)
                {
                    logger?.LogError("Error Setting DateFromYear: " + ex.ToString());
                }
            }
        }
    }


    private string dateToMode;
    public string DateToMode
    {
        get { return dateToMode; }
        set
        {
            dateToMode = value;
            RaisePropertyChanged(nameof(DateToMode));
            _productPrice.Reload();
            var newmode = ProductPriceDateTypeEnum.NoEndDate;
            switch (dateToMode)
            {
                case "No End Date": newmode = ProductPriceDateTypeEnum.NoEndDate; break;
                case "Date": newmode = ProductPriceDateTypeEnum.Date; break;
                case "Fall": newmode = ProductPriceDateTypeEnum.FallFertilizer;break;
                case "Spring": newmode = ProductPriceDateTypeEnum.SpringFertilizer;break;
            }
            if (_productPrice.DateToSelectionMode != newmode)
            {
                // Leaving NoEndDate first resets DateTo to now and DateToYear to match, through
                // their setters. The price therefore holds a real end date before the new mode is
                // saved.
                if(_productPrice.DateToSelectionMode == ProductPriceDateTypeEnum.NoEndDate)
                {
                    DateTo = DateTime.Now;
                    DateToYear = DateTo.Year.ToString();
                }
                _productPrice.DateToSelectionMode = newmode;
                _productPrice.Save();
            }
            SetDateTo(_productPrice);
        }
    }

    private string _dateToYear;
    public string DateToYear
    {
        get { return _dateToYear; }
        set
        {
            _dateToYear = value;
            RaisePropertyChanged(nameof(DateToYear));
            // Non-numeric text stops here, after the change has been raised; nothing is written to
            // the price.
            if (!int.TryParse(_dateToYear, out var result)) return;
            var tempdate = _productPrice.DateTo;
            try
            {
                _productPrice.DateTo = new DateTime(result, tempdate.Month, tempdate.Day, tempdate.Hour, tempdate.Minute, tempdate.Second, DateTimeKind.Utc);
                _productPrice.Save();
            }
            catch (Exception ex)
            {
                logger?.LogError("Error Setting DateToYear: " + ex.ToString());
            }
        }
    }

    private DateTime _dateFrom;
    public DateTime DateFrom
    {
        get { return _dateFrom; }
        set
        {
            _dateFrom = value;
            RaisePropertyChanged(nameof(DateFrom));
            // Copies the date parts and marks them UTC without converting, which drops fractions
            // of a second. DateTime equality compares ticks only, so a stored date that equals the
            // truncated value is not saved again.
            var saveDate = new DateTime(_dateFrom.Year, _dateFrom.Month, _dateFrom.Day, _dateFrom.Hour, _dateFrom.Minute, _dateFrom.Second, DateTimeKind.Utc);
            if(_productPrice.DateFrom != saveDate)
            {
                _productPrice.DateFrom = saveDate;
                _productPrice.Save();
            }
        }
    }

    private DateTime dateTo;
    public DateTime DateTo
    {
        get { return dateTo; }
        set
        {
            dateTo = value;
            RaisePropertyChanged(nameof(DateTo));
            // This uses the same truncation to whole seconds and the same UTC tagging as DateFrom
            // before comparing.
            var saveDate = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day, dateTo.Hour, dateTo.Minute, dateTo.Second, DateTimeKind.Utc);
            if (_productPrice.DateTo != saveDate)
            {
                _productPrice.DateTo = saveDate;
                _productPrice.Save();
            }

        }
    }

    #endregion

    #region "Set PriceList"

    /// <summary>
    /// From the Fertilzer Grid bound to an inherited fertilizer
    /// </summary>
    public void SetFertilizerProductPrice(CropRecordsApp app, Farm_Desktop farm1, Fertilizer fertilizer, ProductPrice productPrice)
    {
        // ProductName must be set before SetProductPrice, because SetProductPrice builds
        // HeaderText from it.
        ProductName = fertilizer.FertilizerName;
        SetProductPrice(app, farm1, productPrice);
    }

    /// <summary>
    /// From the Blend Grid bound to an inherited blend fertilizer
    /// </summary>
    public void SetBlendFertilizerProductPrice(CropRecordsApp app, Farm_Desktop farm1, BlendFertilizer blendFertilizer, ProductPrice productPrice)
    {
        ProductName = blendFertilizer.FertilizerName;
        SetProductPrice(app, farm1, productPrice);
    }



    private void SetProductPrice(CropRecordsApp app, Farm_Desktop farm1, ProductPrice productPrice)
    {
        // Assigns _productPrice first, because every later step and every setter reads it. The
        // price is then reloaded before its values are copied.
        App = app;
        _farm1 = farm1;
        _productPrice = productPrice;

        _productPrice.Reload();

        FarmName = farm1.FarmName;

        PriceListName = productPrice.PriceList.Description;

        // Display values go into backing fields with a manual change notification, so the saving
        // setters do not run during load.
        description = productPrice.Description;
        RaisePropertyChanged(nameof(Description));

        // Builds the tab header from the product name. For example, product "Urea" gives "$ Urea".
        HeaderText = "$ " + ProductName;

        _listPrice = productPrice.ListPrice;
        RaisePropertyChanged(nameof(ListPrice));

        _discount = productPrice.Discount;
        RaisePropertyChanged(nameof(Discount));

        _price = productPrice.Price;
        RaisePropertyChanged(nameof(Price));

        _priceUnit = productPrice.PriceUnit;
        RaisePropertyChanged(nameof(PriceUnit));

        _calculatePrice = productPrice.CalculatePrice;
        RaisePropertyChanged(nameof(CalculatePrice));

        // Both combo lists are rebuilt on every call to SetProductPrice.
        GetPriceUnits();
        GetDateYears();

        SetDateFrom(productPrice);
        SetDateTo(productPrice);

    }

    private void SetDateFrom(ProductPrice productPrice)
    {
        // This maps the four modes back to the same texts the DateFromMode setter accepts. An
        // unmatched mode leaves dateFromMode as it was.
        switch (productPrice.DateFromSelectionMode)
        {
            case ProductPriceDateTypeEnum.NoStartDate: dateFromMode = "No Start Date"; break;
            case ProductPriceDateTypeEnum.Date: dateFromMode = "Date"; break;
            case ProductPriceDateTypeEnum.FallFertilizer: dateFromMode = "Fall"; break;
            case ProductPriceDateTypeEnum.SpringFertilizer: dateFromMode = "Spring"; break;
        }
        RaisePropertyChanged(nameof(DateFromMode));

        _dateFrom = productPrice.DateFrom;
        RaisePropertyChanged(nameof(DateFrom));

        dateFromYear = productPrice.DateFrom.Year.ToString();
        RaisePropertyChanged(nameof(DateFromYear));
    }

    private void SetDateTo(ProductPrice productPrice)
    {
        switch (productPrice.DateToSelectionMode)
        {
            case ProductPriceDateTypeEnum.NoEndDate: dateToMode = "No End Date"; break;
            case ProductPriceDateTypeEnum.Date: dateToMode = "Date"; break;
            case ProductPriceDateTypeEnum.FallFertilizer: dateToMode = "Fall"; break;
            case ProductPriceDateTypeEnum.SpringFertilizer: dateToMode = "Spring"; break;
        }
        RaisePropertyChanged(nameof(DateToMode));

        dateTo = productPrice.DateTo;
        RaisePropertyChanged(nameof(DateTo));

        _dateToYear = productPrice.DateTo.Year.ToString();
        RaisePropertyChanged(nameof(DateToYear));
    }

    private void GetPriceUnits()
    {

        ViewModelBase_Manager.ClearBindingList(PriceUnits);

        PriceUnits.Add(new UnLinkedComboBoxTextViewModel("$/tonne"));
        PriceUnits.Add(new UnLinkedComboBoxTextViewModel("$/lb"));
        PriceUnits.Add(new UnLinkedComboBoxTextViewModel("$/gal IMP"));
        PriceUnits.Add(new UnLinkedComboBoxTextViewModel("$/gal US"));
        PriceUnits.Add(new UnLinkedComboBoxTextViewModel("$/kg"));
    }

    private void GetDateYears()
    {
        ViewModelBase_Manager.ClearBindingList(DateYears);
        var currentyear = DateTime.Now.Year;

        // Lists years newest first, from five years ahead down to ten years back inclusive. For
        // current year Y this is Y+5 down to Y-10, which is 16 entries.
        for (int i = currentyear+5; i >= currentyear-10; i--)
        {
            DateYears.Add(new UnLinkedComboBoxTextViewModel(i.ToString()));
        }

    }


    #endregion

    #region Relay Commands

    public RelayCommand<ViewModelBaseWPF> ChoosePriceUnitCommand
    {
        get
        {
            // The chosen unit goes through the PriceUnit setter, so it is saved at once. A
            // parameter of any other type is ignored.
            return new RelayCommand<ViewModelBaseWPF>(async vm =>
            {
                if (vm is UnLinkedComboBoxTextViewModel vmunlinked)
                {
                    PriceUnit = vmunlinked.Text;
                }
            });
        }
    }

    public RelayCommand<ViewModelBaseWPF> ChooseDateFromYearCommand
    {
        get
        {
            // The chosen year goes through the DateFromYear setter, which writes the year into the
            // stored DateFrom and saves it.
            return new RelayCommand<ViewModelBaseWPF>(async vm =>
            {
                if (vm is UnLinkedComboBoxTextViewModel vmunlinked)
                {
                    DateFromYear = vmunlinked.Text;
                }
            });
        }
    }

    public RelayCommand<ViewModelBaseWPF> ChooseDateToYearCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(async vm =>
            {
                if (vm is UnLinkedComboBoxTextViewModel vmunlinked)
                {
                    DateToYear = vmunlinked.Text;
                }
            });
        }
    }


    public ICommand PriceListCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                priceListEditorTabNavigator.DisplayPriceListEditor(TabbedView, _productPrice.PriceList);
            });
        }
    }


    /// <summary>
    /// Delete the Price
    /// </summary>
    public ICommand DeletePriceCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                // Delete and CloseTab run only after the user answers Yes. Answering No leaves the
                // price untouched.
                if (System.Windows.MessageBox.Show("Are you sure you want to delete this price?", "Confirm delete!", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    _productPrice.Delete();
                    CloseTab();
                }
            });
        }
    }


    #endregion


    public override void Dispose()
    {
        base.Dispose();
    }

}
