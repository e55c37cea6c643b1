/*
 * Holds the crop variety list for one region, read from ICropVarietyRepository and turned into
 * CropVarietyDropdownItem entries that dropdown view models filter in memory. Create builds a
 * cache and fills it in one step.
 */
using System.Collections.Generic;
using System.Threading;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.CropsWPF.CropVarietyDropdown;

public class CropVarietyDropdownCache
{
    private ICropVarietyRepository _cropVarietyRepository;

    public CropVarietyDropdownCache(ICropVarietyRepository cropVarietyRepository)
    {
        _cropVarietyRepository = cropVarietyRepository;
        Items = [];
    }

    public static CropVarietyDropdownCache Create(ICropVarietyRepository cropVarietyRepository, string region)
    {
        var cropVarietyDropdownCache = new CropVarietyDropdownCache(cropVarietyRepository);
        cropVarietyDropdownCache.LoadCropVarieties(region);
        return cropVarietyDropdownCache;
    }
    
    public readonly List<CropVarietyDropdownItem> Items;

    public void LoadCropVarieties(string region)
    {
        // If any items are already present this is a no-op, so a later call with another region
        // keeps the first region's list.
        if (Items.Count != 0)
        {
            return;
        }

        var cropVarietyProperties = _cropVarietyRepository.GetCropVarieties(region, CancellationToken.None);
        foreach (var cropVarietyProperty in cropVarietyProperties)
        {
            // CropAndVarietyString2 becomes the item's Label, which is the text that searches
            // match and the list sorts by.
            Items.Add(new CropVarietyDropdownItem(cropVarietyProperty.CropVarietyID, cropVarietyProperty.CropID,
                cropVarietyProperty.Description, cropVarietyProperty.CropAndVarietyString2));
        }
    }
}
