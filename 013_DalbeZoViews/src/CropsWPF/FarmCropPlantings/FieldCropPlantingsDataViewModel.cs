/*
 * Represents one field in a batch crop planting editor and keeps a CropPlantingDataViewModel for
 * each of its plantings in the chosen crop year. Add creates a new planting from a
 * CropPlantingBatchEditObj, sized to the field's unplanted area, together with its varieties and
 * row spacing. Update applies batch values to the existing plantings. A batch that names a variety
 * collapses the field to its first planting at full nominal area and deletes the rest, while a
 * batch without varieties updates every planting. Changes are saved at once, and the child view
 * models are rebuilt from the saved records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DalbeZo.Views.CropsWPF.CropPlantingControl;
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings;

public class FieldCropPlantingsDataViewModel : ViewModelBase
{
    private readonly Farm_Desktop _farm;
    private readonly Field _field;
    private readonly CropVarietyDropdownCache _cropSelectionCache;
    private readonly string _areaUnits;
    /// <summary>
    /// Selects which plantings are loaded and gives the crop year and default dates for new
    /// plantings that have no harvest date.
    /// </summary>
    private readonly int _cropYear;
    public Field Field => _field;
    private string _fieldName;

    public string FieldName
    {
        get => _fieldName;
        set => SetProperty(ref _fieldName, value);
    }

    private bool _isSelected;

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    private string _area;

    public string Area
    {
        get => _area;
        set => SetProperty(ref _area, value);
    }

    private ObservableCollection<CropPlantingDataViewModel> _cropPlantingsDataViewModels = new();

    public ObservableCollection<CropPlantingDataViewModel> CropPlantingsDataViewModels
    {
        get => _cropPlantingsDataViewModels;
        set => SetProperty(ref _cropPlantingsDataViewModels, value);
    }

    public FieldCropPlantingsDataViewModel(Field field, Farm_Desktop farm,
        CropVarietyDropdownCache cropVarietyDropdownCache, int cropYear, string areaUnits)
    {
        _farm = farm;
        _field = field;
        _cropSelectionCache = cropVarietyDropdownCache;
        _areaUnits = areaUnits;
        _fieldName = field.FieldName;
        _cropYear = cropYear; // Set the crop year for this field planting
        _isSelected = false;
        // Display text of nominal acres followed by the unit label; 40 with "acres" gives "40
        // acres".
        _area = $"{field.AcresNominal} {areaUnits}";

        foreach (var cropPlanting in FieldManager.CropPlantingsForYear(field, cropYear))
        {
            _cropPlantingsDataViewModels.Add(
                new CropPlantingDataViewModel(cropPlanting, cropVarietyDropdownCache, areaUnits));
        }
    }

    public void Add(CropPlantingBatchEditObj batchEditObj)
    {
        var cropPlanting = SaveCropPlanting(batchEditObj);
        // A planting whose CropPlantingID is still empty after saving gets no varieties, no row
        // spacing and no view model.
        if (cropPlanting.CropPlantingID == Guid.Empty)
        {
            return;
        }

        // The main variety and each additional one become separate CropPlantingVariety rows;
        // SaveCropVariety skips null items and items with an empty id.
        SaveCropVariety(batchEditObj.CropVariety, cropPlanting.CropPlantingID);

        foreach (var additionalCropVariety in batchEditObj.CropVarieties)
        {
            SaveCropVariety(additionalCropVariety, cropPlanting.CropPlantingID);
        }

        // Row spacing is only stored when the batch gives both a value and a unit.
        SaveRowSpacing(batchEditObj, cropPlanting);

        // Appended after GetArea ran, so the next Add subtracts this planting's acres too.
        _cropPlantingsDataViewModels.Add(
            new CropPlantingDataViewModel(cropPlanting, _cropSelectionCache, _areaUnits));
    }

    public void Update(CropPlantingBatchEditObj batchEditObj)
    {
        // updateAll is true only when the main variety is null and there are no extra varieties. A
        // main variety with an empty id still counts as named here, even though UpdateVarieties
        // treats it as none.
        var updateAll = batchEditObj is { CropVariety: null, CropVarieties.Count: 0 };
        // Unless updateAll is set, this call also deletes every planting after the first from the
        // database.
        var cropPlantings = GetCropPlantingsToUpdate(updateAll);
        if (cropPlantings.Count == 0)
        {
            // With no existing plantings nothing is created; Update never adds a planting.
            return;
        }

        // The list is cleared and refilled with fresh view models for the kept plantings, so
        // deleted ones disappear from the view.
        _cropPlantingsDataViewModels.Clear();
        foreach (var cropPlanting in cropPlantings)
        {
            UpdateCropPlanting(batchEditObj, cropPlanting, updateAll);
            UpdateVarieties(batchEditObj, cropPlanting);
            UpdateRowSpacing(batchEditObj, cropPlanting);
            _cropPlantingsDataViewModels.Add(
                new CropPlantingDataViewModel(cropPlanting, _cropSelectionCache, _areaUnits));
        }
    }

    private List<CropPlanting> GetCropPlantingsToUpdate(bool updateAll)
    {
        var cropPlantings = new List<CropPlanting>();
        // With updateAll false, only the first view model's planting is kept and each later one is
        // deleted at once; three plantings leave just the first.
        for (var i = 0; i < _cropPlantingsDataViewModels.Count; i++)
        {
            var cropPlanting = _cropPlantingsDataViewModels[i].CropPlanting;
            if (updateAll)
            {
                cropPlantings.Add(cropPlanting);
            }
            else
            {
                if (i == 0)
                {
                    cropPlantings.Add(cropPlanting);
                }
                else
                {
                    cropPlanting.Delete();
                }
            }
        }

        return cropPlantings;
    }

    private void UpdateCropPlanting(CropPlantingBatchEditObj batchEditObj, CropPlanting? cropPlanting, bool updateAll)
    {
        if (cropPlanting == null)
        {
            return;
        }

        if (!updateAll)
        {
            // The single remaining planting takes the field's full nominal acreage; with updateAll
            // each planting keeps its own acres.
            cropPlanting.Acres = _field.AcresNominal;
        }

        // Only the dates the batch provides overwrite the stored ones.
        if (batchEditObj.SeedingDate.HasValue)
        {
            cropPlanting.StartDate = Date.ToDateOnly(batchEditObj.SeedingDate.Value);
        }

        if (batchEditObj.HarvestDate.HasValue)
        {
            cropPlanting.EndDate = Date.ToDateOnly(batchEditObj.HarvestDate.Value);
            // The crop year follows the harvest year, the same rule the planting editor applies.
            cropPlanting.CropYear = batchEditObj.HarvestDate.Value.Year;
        }

        cropPlanting.Save();
    }

    private CropPlanting SaveCropPlanting(CropPlantingBatchEditObj batchEditObj)
    {
        var harvestDate = batchEditObj.HarvestDate;
        var seedingDate = batchEditObj.SeedingDate;

        // Acres comes from GetArea, which gives the area not yet covered by the listed plantings.
        var newCropPlanting = new CropPlanting(_field.DBInfo)
        {
            FieldID = _field.FieldID, FarmID = _farm.FarmID, Acres = GetArea(),

            // Use harvest year as crop year, fallback to _cropYear if harvest year not specified
            CropYear = harvestDate?.Year ?? _cropYear
        };

        // A given seeding date is used as is and is not checked against the harvest date or the
        // crop year.
        if (seedingDate.HasValue)
        {
            newCropPlanting.StartDate = Date.ToDateOnly(seedingDate.Value);
        }
        else
        {
            // Create a safe date within the crop year (January 1st)
            newCropPlanting.StartDate = new DateOnly(_cropYear, 1, 1);
        }

        // Use user specified date or a safe placeholder
        if (harvestDate.HasValue)
        {
            // A given harvest date also set CropYear above, so the planting can land in a year
            // other than _cropYear.
            newCropPlanting.EndDate = Date.ToDateOnly(harvestDate.Value);
        }
        else
        {
            // Create a safe date within the crop year (December 31st)
            newCropPlanting.EndDate = new DateOnly(_cropYear, 12, 31);
        }

        // Save the crop planting to the database
        newCropPlanting.Save();
        return newCropPlanting;
    }

    private double GetArea()
    {
        // Unplanted area is the nominal acres minus every listed planting's Area, floored at zero.
        // A field of 100 with plantings of 60 and 30 gives 10; with 60 and 50 it gives 0.
        var totalPlantingArea = 0.0;
        foreach (var viewModel in _cropPlantingsDataViewModels)
        {
            totalPlantingArea += viewModel.Area;
        }

        var remainingArea = _field.AcresNominal - totalPlantingArea;
        if (remainingArea < 0)
        {
            return 0;
        }

        return remainingArea;
    }


    private void SaveCropVariety(CropVarietyDropdownItem item, Guid cropPlantingId)
    {
        // Null items and items with an empty id write no row, so no variety row is stored for
        // them.
        if (item == null || item.CropVarietyId == Guid.Empty)
        {
            return;
        }

        // CropVarietyName stores the item's Description, not its Label.
        var newCropPlantingVariety = new CropPlantingVariety(_field.DBInfo)
        {
            CropPlantingID = cropPlantingId,
            CropVarietyID = item.CropVarietyId,
            CropVarietyName = item.Description
        };
        newCropPlantingVariety.Save();
    }

    private void UpdateVarieties(CropPlantingBatchEditObj item, CropPlanting cropPlanting)
    {
        // Varieties are replaced only when the batch names at least one real variety; otherwise
        // the stored varieties stay untouched.
        if ((item.CropVariety == null || item.CropVariety.CropVarietyId == Guid.Empty) &&
            item.CropVarieties.Count == 0)
        {
            return;
        }

        //remove existing varieties
        foreach (var variety in CropPlantingManager.Varieties(cropPlanting))
        {
            // Every stored variety is deleted before the new set is written, so the batch replaces
            // varieties rather than adding to them.
            variety.Delete();
        }

        //add new varieties
        SaveCropVariety(item.CropVariety, cropPlanting.CropPlantingID);

        foreach (var additionalCropVariety in item.CropVarieties)
        {
            SaveCropVariety(additionalCropVariety, cropPlanting.CropPlantingID);
        }
    }

    private void SaveRowSpacing(CropPlantingBatchEditObj batchEditObj, CropPlanting cropPlanting)
    {
        //only save if both value and unit are provided
        if (!batchEditObj.RowSpacing.HasValue || string.IsNullOrWhiteSpace(batchEditObj.RowSpacingUnit))
        {
            // Update still reaches this method when no record exists, so a batch with only a value
            // or only a unit stores nothing for such a planting.
            return;
        }

        // Always creates a new record without looking for an existing one; callers only use it for
        // new plantings or after finding none.
        var newRowSpacing = new RowSpacing(_field.DBInfo)
            { ParentRowID = cropPlanting.CropPlantingID, RowSpacingValue = (double) batchEditObj.RowSpacing, RowSpacingUnit = batchEditObj.RowSpacingUnit, ParentRowType = "cropplanting" };
        newRowSpacing.Save();
    }

    private void UpdateRowSpacing(CropPlantingBatchEditObj batchEditObj, CropPlanting cropPlanting)
    {
        //allow updating either or both values
        if (!batchEditObj.RowSpacing.HasValue && string.IsNullOrWhiteSpace(batchEditObj.RowSpacingUnit))
        {
            return;
        }

        var rowSpacing = RowSpacing_Manager.GetRowSpacing(cropPlanting);
        if (rowSpacing == null)
        {
            SaveRowSpacing(batchEditObj, cropPlanting);
            return;
        }

        // Only the provided parts change; a new unit with no value keeps the old spacing number.
        if (batchEditObj.RowSpacing.HasValue)
        {
            rowSpacing.RowSpacingValue = batchEditObj.RowSpacing.Value;
        }

        if (!string.IsNullOrWhiteSpace(batchEditObj.RowSpacingUnit))
        {
            rowSpacing.RowSpacingUnit = batchEditObj.RowSpacingUnit;
        }

        rowSpacing.Save();
    }
}
