/*
 * Wraps one CropPlanting record for editing in CropPlantingDataView and writes each edit straight
 * back to the database. The constructor copies acres, dates, description and row spacing into
 * backing fields and builds a CropPlantingVarietyItem for each stored variety, all sharing one
 * dropdown cache. Setters skip unchanged values, update the backing field, copy the value onto the
 * record and save it; row spacing lives in a separate RowSpacing record that is looked up or
 * created on each edit. Adding a variety saves an empty CropPlantingVariety at once, and deleting
 * the last variety deletes the whole planting along with its row spacing.
 */
using System;
using System.Collections.ObjectModel;
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;
using DalbeZo.Views.CropsWPF.FarmCropPlantings;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CropsWPF.CropPlantingControl;

public class CropPlantingDataViewModel : ViewModelBase
{
    private readonly CropPlanting _cropPlanting;
    private readonly CropVarietyDropdownCache _cropSelectionCache;
    public override Type WPFViewType() => typeof(CropPlantingDataView);
    public CropPlanting CropPlanting => _cropPlanting;
    public Guid CropPlantingId { get; }

    /// <summary>
    /// The unit choices come from FarmCropPlantingViewExtensions and are built once for each view
    /// model.
    /// </summary>
    private readonly ObservableCollection<string> _rowSpacingUnits = FarmCropPlantingViewExtensions.GetRowSpacingUnits();

    public ObservableCollection<string> RowSpacingUnits => _rowSpacingUnits;
    
    public double Area
    {
        get => _area;
        set
        {
            if (_area == value)
            {
                return;
            }

            SetProperty(ref _area, value);
            // The value is written to Acres unconverted, whatever label AreaUnits shows.
            _cropPlanting.Acres = value;
            Update();
        }
    }

    public DateTime SeedingDate
    {
        get => _seedingDate;
        set
        {
            if (_seedingDate == value)
            {
                return;
            }

            SetProperty(ref _seedingDate, value);
            // StartDate is a DateOnly, so the time of day is dropped; the constructor rebuilds the
            // DateTime at midnight.
            _cropPlanting.StartDate = Date.ToDateOnly(value);
            Update();
        }
    }

    public DateTime HarvestDate
    {
        get => _harvestDate;
        set
        {
            if (_harvestDate == value)
            {
                return;
            }

            SetProperty(ref _harvestDate, value);

            var date = Date.ToDateOnly(value);
            _cropPlanting.EndDate = date;
            // The crop year follows the harvest date, so a harvest in year Y sets CropYear to Y.
            _cropPlanting.CropYear = date.Year;
            Update();
        }
    }

    public double RowSpacing
    {
        get => _rowSpacing;
        set
        {
            if (_rowSpacing == value)
            {
                return;
            }

            SetProperty(ref _rowSpacing, value);
            // Both RowSpacing and RowUnits go through UpdateRowSpacing, which writes both current
            // values, so editing only the number also saves the current unit, even if it is empty.
            UpdateRowSpacing();
        }
    }

    public string RowUnits
    {
        get => _rowUnits;
        set
        {
            if (_rowUnits == value)
            {
                return;
            }

            SetProperty(ref _rowUnits, value);
            UpdateRowSpacing();
        }
    }

    public string Description
    {
        get => _description;
        set
        {
            if (_description == value)
            {
                return;
            }

            SetProperty(ref _description, value);
            _cropPlanting.PlantingDescription = value;
            Update();
        }
    }

    public string AreaUnits
    {
        get => _areaUnits;
        // AreaUnits is display text only and is never written to the record.
        set => SetProperty(ref _areaUnits, value);
    }

    public ObservableCollection<CropPlantingVarietyItem> CropPlantingVarietyItems
    {
        get => _cropPlantingVarietyItems;
        set => SetProperty(ref _cropPlantingVarietyItems, value);
    }

    public ICommand AddVarietyCommand
    {
        // Created on first read and cached in _addVarietyCommand.
        get => _addVarietyCommand ??= new DelegateCommand(AddVariety);
    }

    /// <summary>
    /// A new RelayCommand is built on every read of this property.
    /// </summary>
    public RelayCommand<CropPlantingVarietyItem> DeleteVarietyCommand =>
        new(DeleteVariety);

    private double _area;
    private double _rowSpacing;
    private DateTime _seedingDate;
    private DateTime _harvestDate;
    private string _rowUnits;
    private string _description;
    private string _areaUnits;
    private ObservableCollection<CropPlantingVarietyItem> _cropPlantingVarietyItems;
    private ICommand _addVarietyCommand;

    public CropPlantingDataViewModel(CropPlanting cropPlanting, CropVarietyDropdownCache cropVarietyDropdownCache, string areaUnits)
    {
        CropPlantingId = cropPlanting.CropPlantingID;
        _cropSelectionCache = cropVarietyDropdownCache;
        _cropPlanting = cropPlanting;
        _area = cropPlanting.Acres;
        _areaUnits = areaUnits;

        // DateOnly values become DateTime at midnight for the date bindings.
        _seedingDate = cropPlanting.StartDate.ToDateTime(TimeOnly.MinValue);
        _harvestDate = cropPlanting.EndDate.ToDateTime(TimeOnly.MinValue);

        var rowSpacing = RowSpacing_Manager.GetRowSpacing(cropPlanting);
        // With no RowSpacing record the value shows as 0 with an empty unit, and nothing is
        // created until a spacing field is edited.
        _rowSpacing = rowSpacing?.RowSpacingValue ?? 0.0;
        _rowUnits = rowSpacing?.RowSpacingUnit ?? string.Empty;
        _description = cropPlanting.PlantingDescription;

        _cropPlantingVarietyItems = new ObservableCollection<CropPlantingVarietyItem>();
        foreach (var cpv in CropPlantingManager.Varieties(_cropPlanting))
        {
            // Every item shares the same cache, so the variety list is loaded once for all rows.
            _cropPlantingVarietyItems.Add(new CropPlantingVarietyItem(cpv, cropVarietyDropdownCache));
        }
    }

    private void AddVariety()
    {
        if (_cropPlanting == null)
        {
            return;
        }

        // The new row has no CropVarietyID and is saved immediately, so it exists in the database
        // before the user picks a variety.
        var newCropPlantingVariety = new CropPlantingVariety(_cropPlanting.DBInfo)
        {
            CropPlantingID = _cropPlanting.CropPlantingID
        };
        newCropPlantingVariety.Save();

        _cropPlantingVarietyItems.Add(new CropPlantingVarietyItem(newCropPlantingVariety, _cropSelectionCache));
    }

    private Task DeleteVariety(CropPlantingVarietyItem? item)
    {
        var selectedItem = item.CropVarietyDropdown.Selected;       
        var message ="Are you sure you want to delete this Crop Planting";
        if (selectedItem != null)
        {
            // The selected label is appended after a colon; with no selection the question ends at
            // "Crop Planting".
            message += ":"+selectedItem.Label;
        }
        // When only one variety is left, confirming deletes the row spacing and then the planting
        // itself. That branch returns before the list removal at the end, so the item stays in
        // CropPlantingVarietyItems.
        if (_cropPlantingVarietyItems.Count == 1)
        {
            if (MessageBox.Show(message, "Confirm Delete", MessageBoxButton.OKCancel) ==
                MessageBoxResult.Cancel)
            {
                return Task.CompletedTask;
            }

            var rowSpacing = RowSpacing_Manager.GetRowSpacing(_cropPlanting);
            if (rowSpacing != null)
            {
                rowSpacing.Delete();
            }
            _cropPlanting.Delete();
            return Task.CompletedTask;
        }
        else
        {
            if (MessageBox.Show(message, "Confirm Delete", MessageBoxButton.OKCancel) ==
                MessageBoxResult.Cancel)
            {
                return Task.CompletedTask;
            }

            CropPlantingVariety? cropPlantingVariety;
            if (selectedItem == null) //this is "any variety" option
            {
                // A stored variety with an empty CropVarietyID stands for the unselected case.
                cropPlantingVariety =
                    CropPlantingManager.Varieties(_cropPlanting).FirstOrDefault(x => x.CropVarietyID == Guid.Empty);
            }
            else
            {
                // Only the first stored row with the matching CropVarietyID is deleted.
                cropPlantingVariety =
                     CropPlantingManager.Varieties(_cropPlanting)
                         .FirstOrDefault(x => x.CropVarietyID == selectedItem.CropVarietyId);
            }

            if (cropPlantingVariety != null)
            {
                cropPlantingVariety.Delete();
            }
        }

        // The list item is removed even when no matching database row was found.
        _cropPlantingVarietyItems.Remove(item);
        return Task.CompletedTask;
    }

    private void Update()
    {
        // Every property edit saves the whole record at once.
        _cropPlanting.Save();
    }

    private void UpdateRowSpacing()
    {
        // The record is fetched fresh on each edit; if none exists, a new one is linked to this
        // planting through ParentRowID and ParentRowType "cropplanting".
        var rowSpacing = RowSpacing_Manager.GetRowSpacing(_cropPlanting);
        if (rowSpacing == null)
        {
            rowSpacing = new CropRecordsClientDB.RowSpacing(_cropPlanting.DBInfo)
                { ParentRowID = _cropPlanting.CropPlantingID, ParentRowType = "cropplanting" };
        }
        rowSpacing.RowSpacingValue = _rowSpacing;
        rowSpacing.RowSpacingUnit = _rowUnits;
        rowSpacing.Save();
    }
}
