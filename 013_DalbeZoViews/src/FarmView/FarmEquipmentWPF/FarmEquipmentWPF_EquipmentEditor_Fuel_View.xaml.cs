/*
 * Edits one fuel-fill record of a piece of equipment and saves each change to that record as soon
 * as it is made. Load must run first. It keeps the EquipmentFuel and copies each of its fields
 * into a private backing field without raising change notifications. Every editable setter then
 * follows the same path: store the new value, compare it with the record's field, write it and
 * call Save only when they differ, then raise PropertyChanged so bound controls refresh. The
 * timestamp is held in UTC and shown in local time, and DisplayQuantity joins quantity and unit
 * for display.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF;

/// <summary>
/// Interaction logic for FarmEquipmentWPF_EquipmentEditor_Fuel_View.xaml
/// </summary>
public partial class FarmEquipmentWPF_EquipmentEditor_Fuel_View
{
    public FarmEquipmentWPF_EquipmentEditor_Fuel_View()
    {
        InitializeComponent();
    }
}

/// <summary>
/// No record is attached until Load runs, and every setter dereferences fuel, so setting a property
/// before Load throws a NullReferenceException.
/// </summary>
[SRDITransient]
public class FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel : ViewModelBase
{
    /// <summary>
    /// The record being edited. Only Load assigns it, and each setter writes through it.
    /// </summary>
    EquipmentFuel fuel;
    #region Public Properties 
    /// <summary>
    /// Read-only, so the record can be replaced only through Load, which also refreshes the backing
    /// fields.
    /// </summary>
    public EquipmentFuel Fuel => fuel;
    public override Type WPFViewType()
    {
        return typeof(FarmEquipmentWPF_EquipmentEditor_Fuel_View);
    }
    public DateTime Date
    {
        // The backing field holds UTC as stored on the record, and the getter converts it for
        // display. A timestamp of 14:00 UTC shows as 08:00 in a UTC-6 zone.
        get => date.ToLocalTime();
        set
        {
            // ToUniversalTime treats an Unspecified Kind as local time and returns a Utc value
            // unchanged, so the field is in UTC before the comparison.
            date = value.ToUniversalTime();
            // DateTime equality compares ticks only and ignores Kind, so Save is skipped when the
            // UTC ticks already match the record.
            if (fuel.FuelTimeStamp != date)
            {
                fuel.FuelTimeStamp = date;
                // Each changed property is saved on its own, so editing several fields performs
                // one Save per changed value rather than one at the end.
                fuel.Save();
            }
            // Raised even when nothing was saved, so the bound control re-reads the value it just
            // set.
            RaisePropertyChanged(nameof(Date));
        }
    }
    DateTime date;
    public string FilledBy
    {
        get => filledBy;
        set
        {
            filledBy = value;
            // This is an ordinal string comparison. A null on one side and an empty string on the
            // other count as different and trigger a Save.
            if (fuel.FilledBy != filledBy)
            {
                fuel.FilledBy = filledBy;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(FilledBy));
        }
    }
    string filledBy;
    public string Description
    {
        get => description;
        set
        {
            description = value;
            if (fuel.Description != description)
            {
                fuel.Description = description;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Description));
        }
    }
    string description;
    public string Vendor
    {
        get => vendor;
        set
        {
            vendor = value;
            if (fuel.Vendor != vendor)
            {
                fuel.Vendor = vendor;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Vendor));
        }
    }
    string vendor;
    public string TransactionNumber
    {
        get => transactionNumber;
        set
        {
            transactionNumber = value;
            if (fuel.TransactionNumber != transactionNumber)
            {
                fuel.TransactionNumber = transactionNumber;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(TransactionNumber));
        }
    }
    string transactionNumber;
    public string FuelType
    {
        get => fuelType;
        set
        {
            fuelType = value;
            if (fuel.FuelType != fuelType)
            {
                fuel.FuelType = fuelType;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(FuelType));
        }
    }
    string fuelType;
    public double MachineHours
    {
        get => machineHours;
        set
        {
            machineHours = value;
            // This is an exact double comparison, so any difference, however small, writes and
            // saves the record.
            if (fuel.MachineHours != machineHours)
            {
                fuel.MachineHours = machineHours;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(MachineHours));
        }
    }
    double machineHours;
    public double Quantity
    {
        get => quantity;
        set
        {
            quantity = value;
            if (fuel.Quantity != quantity)
            {
                fuel.Quantity = quantity;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Quantity));
            // DisplayQuantity depends on both quantity and unit, so the setters for both raise it
            // as well as their own property.
            RaisePropertyChanged(nameof(DisplayQuantity));
        }
    }
    double quantity;
    public string QuantityUnit
    {
        get => quantityUnit;
        set
        {
            quantityUnit = value;
            if (fuel.QuantityUnit != quantityUnit)
            {
                fuel.QuantityUnit = quantityUnit;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(QuantityUnit));
            RaisePropertyChanged(nameof(DisplayQuantity));
        }
    }
    string quantityUnit;

    /// <summary>
    /// A quantity of 250 with unit "L" displays as "250 L". An empty unit leaves a trailing space.
    /// </summary>
    public string DisplayQuantity => quantity + @" " + quantityUnit;

    public double Price
    {
        get => price;
        set
        {
            price = value;
            if (fuel.Price != price)
            {
                fuel.Price = price;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Price));
        }
    }
    double price;
    public string PriceUnit
    {
        get => priceUnit;
        set
        {
            priceUnit = value;
            if (fuel.PriceUnit != priceUnit)
            {
                fuel.PriceUnit = priceUnit;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(PriceUnit));
        }
    }
    string priceUnit;
    public double Tax1
    {
        get => tax1;
        set
        {
            tax1 = value;
            if (fuel.Tax1 != tax1)
            {
                fuel.Tax1 = tax1;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Tax1));
        }
    }
    double tax1;
    public double Tax2
    {
        get => tax2;
        set
        {
            tax2 = value;
            if (fuel.Tax2 != tax2)
            {
                fuel.Tax2 = tax2;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Tax2));
        }
    }
    double tax2;
    /// <summary>
    /// Nothing in this model derives the total from Quantity, Price, Tax1 or Tax2. It is stored
    /// exactly as entered.
    /// </summary>
    public double TotalCost
    {
        get => totalCost;
        set
        {
            totalCost = value;
            if (fuel.TotalCost != totalCost)
            {
                fuel.TotalCost = totalCost;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(TotalCost));
        }
    }
    double totalCost;
    public string Notes
    {
        get => notes;
        set
        {
            notes = value;
            if (fuel.Notes != notes)
            {
                fuel.Notes = notes;
                fuel.Save();
            }
            RaisePropertyChanged(nameof(Notes));
        }
    }
    string notes;
    /// <summary>
    /// Selection state for the view only. It is never written to the record and never saved.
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
    bool isSelected;
    #endregion

    #region Constructors
    /// <summary>
    /// Sets only the app and an empty header. The record comes later through Load.
    /// </summary>
    public FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel(CropRecordsApp app)
        {
            this.App = app;
            this.HeaderText = "";

        }
    #endregion

    #region Methods
    /// <summary>
    /// Loads the equipment.
    /// </summary>
    /// <param name="fuel"></param>
    public void Load(EquipmentFuel fuel)
    {
        // Fields are assigned directly rather than through the properties, so loading neither
        // saves nor raises PropertyChanged. The loaded values reach the view only if Load runs
        // before the view binds.
        this.fuel = fuel;
        date = fuel.FuelTimeStamp;
        filledBy = fuel.FilledBy;
        description = fuel.Description;
        vendor = fuel.Vendor;
        transactionNumber = fuel.TransactionNumber;
        fuelType = fuel.FuelType;
        machineHours = fuel.MachineHours;
        quantity = fuel.Quantity;
        quantityUnit = fuel.QuantityUnit;
        price = fuel.Price;
        priceUnit = fuel.PriceUnit;
        tax1 = fuel.Tax1;
        tax2 = fuel.Tax2;
        totalCost = fuel.TotalCost;
        notes = fuel.Notes;
    }
    #endregion

    #region Events
    /// <summary>
    /// Subscribes to events.
    /// </summary>
    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
    }
    /// <summary>
    /// Unsubscribes to events.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        base.UnsubscribeEvents();
    }
    #endregion
    #region ViewModel Dispose
    /// <summary>
    /// Releases all resources used by this <see cref="T:DalbeZo.Views.FarmView.FarmEquipmentWPF.FarmEquipmentWPF_EquipmentEditor_Fuel_View_ViewModel"/> object.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
    #endregion

    /// <summary>Indicates whether or not this view is Printing.</summary>
    public bool IsPrinting { get => isPrinting; set { isPrinting = value; RaisePropertyChanged(nameof(IsPrinting)); } }
    /// <summary>
    /// Defaults to false. Like IsSelected, it only drives the view and is never saved to the
    /// record.
    /// </summary>
    bool isPrinting = false;
}
