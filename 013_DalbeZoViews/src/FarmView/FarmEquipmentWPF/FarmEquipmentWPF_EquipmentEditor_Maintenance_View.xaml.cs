/*
 * Edits one maintenance record of a piece of equipment and saves each change to it immediately.
 * Load attaches the EquipmentMaintenance, copies its fields into backing fields and raises
 * PropertyChanged for each one, so an already bound view refreshes. Each setter stores the value,
 * writes and saves the record only when the value differs, then notifies. The parts, labour, other
 * and tax setters also call RecalculateTotalCost, which assigns TotalCost and so saves the sum as
 * the record's Cost. Dates are kept in UTC, shown in local time and combined into a text range by
 * DisplayDate.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF;

/// <summary>
/// Interaction logic for FarmEquipmentWPF_EquipmentEditor_Maintenance_View.xaml
/// </summary>
public partial class FarmEquipmentWPF_EquipmentEditor_Maintenance_View
{
    public FarmEquipmentWPF_EquipmentEditor_Maintenance_View()
    {
        InitializeComponent();
    }
}

/// <summary>
/// Every setter dereferences maintenance, so Load must run before any property is set.
/// </summary>
[SRDITransient]
public class FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel : ViewModelBase
{
    EquipmentMaintenance maintenance;
    #region Public Properties 
    public EquipmentMaintenance Maintenance => maintenance;
    public override Type WPFViewType()
    {
        return typeof(FarmEquipmentWPF_EquipmentEditor_Maintenance_View);
    }
    public string MaintenanceType
    {
        get => maintenanceType;
        set
        {
            maintenanceType = value;
            // This is an ordinal string comparison. A null on one side and an empty string on the
            // other still count as a change and cause a Save.
            if (maintenance.MaintenanceType != maintenanceType)
            {
                maintenance.MaintenanceType = maintenanceType;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(MaintenanceType));
        }
    }
    string maintenanceType;

    public string PerformedBy
    {
        get => performedBy;
        set
        {
            performedBy = value;
            if (maintenance.PerformedBy != performedBy)
            {
                maintenance.PerformedBy = performedBy;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(PerformedBy));
        }
    }
    string performedBy;
    public string Description
    {
        get => description;
        set
        {
            description = value;
            if (maintenance.Description != description)
            {
                maintenance.Description = description;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(Description));
        }
    }
    string description;
    public DateTime DateFrom
    {
        // The backing field holds UTC, and the getter converts it to local time for the view.
        get => dateFrom.ToLocalTime();
        set
        {
            // ToUniversalTime treats an Unspecified Kind as local, so a picker value is stored in
            // UTC. The comparison below uses ticks only.
            dateFrom = value.ToUniversalTime();
            if (maintenance.DateFrom != dateFrom)
            {
                maintenance.DateFrom = dateFrom;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(DateFrom));
            // DisplayDate is built from both dates, so each date setter raises it as well.
            RaisePropertyChanged(nameof(DisplayDate));
        }
    }
    DateTime dateFrom;
    public DateTime DateTo
    {
        get => dateTo.ToLocalTime();
        set
        {
            dateTo = value.ToUniversalTime();
            if (maintenance.DateTo != dateTo)
            {
                maintenance.DateTo = dateTo;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(DateTo));
            RaisePropertyChanged(nameof(DisplayDate));
        }
    }
    /// <summary>
    /// DateFrom and DateTo already return local time, and ToLocalTime on a Local value returns it
    /// unchanged, so the helper receives the two local dates.
    /// </summary>
    public string DisplayDate => CropRecordsPCL.Helper.DateRangeHelper.DateRangeString(DateFrom.ToLocalTime(), DateTo.ToLocalTime());
    DateTime dateTo;
    public string Vendor
    {
        get => vendor;
        set
        {
            vendor = value;
            if (maintenance.Vendor != vendor)
            {
                maintenance.Vendor = vendor;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(Vendor));
        }
    }
    string vendor;
    public double PartsCost
    {
        get => partsCost;
        set
        {
            partsCost = value;
            if (maintenance.PartsCost != partsCost)
            {
                maintenance.PartsCost = partsCost;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(PartsCost));
            // Each cost component refreshes the total. TotalCost's setter saves again when the sum
            // changes, so one edit can cause two Saves.
            RecalculateTotalCost();
        }
    }
    double partsCost;
    public double LabourCost
    {
        get => labourCost;
        set
        {
            labourCost = value;
            if (maintenance.LabourCost != labourCost)
            {
                maintenance.LabourCost = labourCost;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(LabourCost));
            RecalculateTotalCost();
        }
    }
    double labourCost;

    /// <summary>
    /// Stored in the record's Cost2 field. The one-line setter follows the same compare, save,
    /// notify and recalculate steps as PartsCost.
    /// </summary>
    public double OtherCost { get => otherCost; set { otherCost = value; if (maintenance.Cost2 != otherCost) { maintenance.Cost2 = otherCost; maintenance.Save(); } RaisePropertyChanged(nameof(OtherCost)); RecalculateTotalCost(); } }
    double otherCost;
    public double Tax1
    {
        get => tax1;
        set
        {
            tax1 = value;
            if (maintenance.Tax1 != tax1)
            {
                maintenance.Tax1 = tax1;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(Tax1));
            RecalculateTotalCost();
        }
    }
    double tax1;
    public double Tax2
    {
        get => tax2;
        set
        {
            tax2 = value;
            if (maintenance.Tax2 != tax2)
            {
                maintenance.Tax2 = tax2;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(Tax2));
            RecalculateTotalCost();
        }
    }
    double tax2;
    /// <summary>
    /// Maps to the record's Cost field. It can be set directly, but the next change to any
    /// component replaces it with the recalculated sum.
    /// </summary>
    public double TotalCost
    {
        get => totalCost;
        set
        {
            totalCost = value;
            if (maintenance.Cost != totalCost)
            {
                maintenance.Cost = totalCost;
                maintenance.Save();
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
            if (maintenance.Notes != notes)
            {
                maintenance.Notes = notes;
                maintenance.Save();
            }
            RaisePropertyChanged(nameof(Notes));
        }
    }
    string notes;
    public bool IsSelected
    {
        // View-only selection state that is never saved to the record.
        get => isSelected;
        set
        {
            isSelected = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }
    bool isSelected;
    /// <summary>Indicates whether or not this view is Printing.</summary>
    public bool IsPrinting { get => isPrinting; set { isPrinting = value; RaisePropertyChanged(nameof(IsPrinting)); } }
    bool isPrinting = false;
    #endregion

    #region Constructors
    /// <summary>
    /// Sets the app and an empty header. No record is attached until Load.
    /// </summary>
    public FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel(CropRecordsApp app)
    {
        this.App = app;
        this.HeaderText = "";

    }
    #endregion

    #region Methods
    /// <summary>
    /// Loads the equipment.
    /// </summary>
    /// <param name="maintenance"></param>
    public void Load(EquipmentMaintenance maintenance)
    {
        // Each field is copied and then announced. Using the backing fields skips the setters'
        // Save calls and recalculation, so a stored Cost that differs from the sum of its parts is
        // shown as stored.
        this.maintenance = maintenance;
        maintenanceType = maintenance.MaintenanceType;
        RaisePropertyChanged(nameof(MaintenanceType));
        performedBy = maintenance.PerformedBy;
        RaisePropertyChanged(nameof(PerformedBy));
        description = maintenance.Description;
        RaisePropertyChanged(nameof(Description));
        dateFrom = maintenance.DateFrom;
        RaisePropertyChanged(nameof(DateFrom));
        dateTo = maintenance.DateTo;
        RaisePropertyChanged(nameof(DateTo));
        vendor = maintenance.Vendor;
        RaisePropertyChanged(nameof(Vendor));
        partsCost = maintenance.PartsCost;
        RaisePropertyChanged(nameof(PartsCost));
        labourCost = maintenance.LabourCost;
        RaisePropertyChanged(nameof(LabourCost));
        otherCost = maintenance.Cost2;
        RaisePropertyChanged(nameof(OtherCost));
        tax1 = maintenance.Tax1;
        RaisePropertyChanged(nameof(Tax1));
        tax2 = maintenance.Tax2;
        RaisePropertyChanged(nameof(Tax2));
        totalCost = maintenance.Cost;
        RaisePropertyChanged(nameof(TotalCost));
        notes = maintenance.Notes;
        RaisePropertyChanged(nameof(Notes));
    }
    void RecalculateTotalCost()
    {
        // Reads through the public properties, which return the backing fields. Parts 120, labour
        // 80, other 10, tax1 6 and tax2 9 give 225.
        double total = PartsCost + LabourCost + OtherCost + Tax1 + Tax2;
        // Assigned through the property so the total is compared, saved as Cost and announced like
        // a typed value.
        TotalCost = total;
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
    /// Releases all resources used by this <see cref="T:DalbeZo.Views.FarmView.FarmEquipmentWPF.FarmEquipmentWPF_EquipmentEditor_Maintenance_View_ViewModel"/> object.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
    #endregion
}
