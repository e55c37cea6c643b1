using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    [SRDISingletonAsInterfaces]
    public class FertilityPlanRecordCombinerService : IFertilityPlanRecordCombinerService
    {
        /// <summary>
        /// Builds the plan rows in three passes, each keyed by crop planting, fertilizer and blend:
        /// explicit planting-blend rows first, then implied rows from the plan's planting links,
        /// then implied rows for the remaining incoming plantings. The first pass to claim a key
        /// wins, so the pass order sets the priority.
        /// </summary>
        public FertilityPlanSetRecordDto[] Combined(IEnumerable<IFertilityPlanCropPlantingProperties> plantingLinks,
                                                    IEnumerable<IFertilityPlanBlendProperties> blendLinks,
                                                    IEnumerable<IFertilityPlanCropPlantingBlendProperties> plantingBlends,
                                                    IEnumerable<ICropPlantingProperties> incomingPlantings)
        {
            var combined = new List<FertilityPlanSetRecordDto>();

            // Each input is enumerated once here because every later pass walks these arrays, in
            // some cases inside nested loops.
            var plantings = incomingPlantings.ToArray();
            var plantingLinksArray = plantingLinks.ToArray();
            var blends = blendLinks.ToArray();
            var plantingBlendsArray = plantingBlends.ToArray();

            // Holds "plantingId-fertilizerId-blendId" keys. A Guid.Empty fertilizer or blend still
            // forms a distinct key, so a row with only a blend never collides with a row that has
            // both.
            var seen = new HashSet<string>();

            // Filter out planting blends for planting links that don't exist in the incoming plantings
            // Filter out blends that don't have a matching fertilizer-blend combination
            // Select the blend with the highest sort order from duplicates on fertilizer-blend;
            var plantingIDs = plantings.Select(x => x.CropPlantingID).ToHashSet();

            var pLinks = new Dictionary<Guid, IFertilityPlanCropPlantingProperties>();
            foreach (var link in plantingLinksArray)
            {
                // A link whose planting is absent from the incoming plantings would produce rows
                // for a planting the caller never asked for.
                if (!plantingIDs.Contains(link.CropPlantingID))
                {
                    continue;
                }

                // TryAdd keeps the first link per FertilityPlanCropPlantingID, so a duplicate ID
                // is silently ignored rather than throwing.
                pLinks.TryAdd(link.FertilityPlanCropPlantingID, link);
            }

            // Blend links that share a fertilizer-blend pair collapse to the one with the highest
            // SortOrder. For example, orders 3 and 7 on the same pair keep the 7.
            var implicitBlends = blends.GroupBy(x => $"{x.FertilizerID}-{x.BlendID}")
                .ToDictionary(grouping => grouping.Key, grouping => grouping.MaxBy(y => y.SortOrder));

            foreach (var plantingBlend in plantingBlendsArray)
            {
                // Skip Explicit blend product rows that don't specify a blend and a fertilizer
                if (plantingBlend.FertilityPlanCropPlantingBlendID != Guid.Empty &&
                    (plantingBlend.BlendID != Guid.Empty || plantingBlend.FertilizerID != Guid.Empty))
                {
                    if (pLinks.TryGetValue(plantingBlend.FertilityPlanCropPlantingID, out var planting))
                    {
                        // An explicit row survives only if the plan also carries a blend link for
                        // the same fertilizer-blend pair, and that link is what supplies the blend
                        // data.
                        if (implicitBlends.TryGetValue($"{plantingBlend.FertilizerID}-{plantingBlend.BlendID}", out var blend))
                        {
                            var key = $"{planting.CropPlantingID}-{plantingBlend.FertilizerID}-{plantingBlend.BlendID}";
                            if (!seen.Contains(key))
                            {
                                var newItem =
                                    new FertilityPlanSetRecordDto(plantingBlend, planting, blend);
                                seen.Add(key);
                                combined.Add(newItem);
                            }
                        }
                    }
                }
            }

            // Filter out implicit blend product rows (which matched to all planting rows of the crop).
            // This gives our explicit blend product rows a higher sort order
            // The sort order from these items comes from the crop-planting
            foreach (var planting in plantingLinksArray)
            {
                // Every blend is paired with every linked planting, so P links and B blends make
                // up to P×B rows. Keys already taken by explicit rows are skipped.
                foreach (var blend in blends)
                {
                    if (planting.CropPlantingID != Guid.Empty &&
                        (blend.BlendID != Guid.Empty || blend.FertilizerID != Guid.Empty))
                    {
                        if (plantingIDs.Contains(planting.CropPlantingID))
                        {
                            var key = $"{planting.CropPlantingID}-{blend.FertilizerID}-{blend.BlendID}";
                            if (!seen.Contains(key))
                            {
                                var newItem =
                                    new FertilityPlanSetRecordDto(blend, planting);
                                seen.Add(key);
                                combined.Add(newItem);
                            }
                        }
                    }
                }
            }

            // From the existing planting links, create the implicitly linked blend rows from
            // their associated crops  
            var listSortOrder = combined.Any() ? combined.Max(x => x.CropPlantingSortOrder) + 1000 : DateTime.UtcNow.Ticks;
            // Plantings that have no link get rows that are sorted after all earlier rows. Each
            // planting takes a base order of 1000 beyond the prior maximum, and the order steps up
            // by 1000 per planting. With a maximum of 2500, the first planting's rows get 3500 and
            // the next planting's get 4500. When nothing is combined yet, the base is the current
            // UTC tick count.
            foreach (var planting in plantings)
            {
                foreach (IFertilityPlanBlendProperties blend in blends)
                {
                    if (planting.CropPlantingID != Guid.Empty &&
                        (blend.BlendID != Guid.Empty || blend.FertilizerID != Guid.Empty))
                    {
                        var key = $"{planting.CropPlantingID}-{blend.FertilizerID}-{blend.BlendID}";
                        // This check builds the same string as key above.
                        if (!seen.Contains($"{planting.CropPlantingID}-{blend.FertilizerID}-{blend.BlendID}"))
                        {
                            var newItem =
                                new FertilityPlanSetRecordDto(blend, planting, listSortOrder);
                            seen.Add(key);
                            combined.Add(newItem);
                        }
                    }
                }

                listSortOrder += 1000;
            }

            // if we still don't have anything in combined, we need to at least create and link the incoming plantings with an
            // empty link (otherwise, the editor will be empty)
            if (combined.Count > 0)
            {
                // The fallback below runs only when all three passes produced nothing, for example
                // when no blend links exist.
                return combined.ToArray();
            }

            var newItemDictionary = new Dictionary<Guid, FertilityPlanSetRecordDto>();
            // DistinctBy keeps the first link per CropPlantingID, so ToDictionary cannot throw on
            // a duplicate key.
            var uniquePlantingLinks = plantingLinksArray.DistinctBy(x => x.CropPlantingID).ToDictionary(x => x.CropPlantingID, x => x);
            foreach (var planting in plantings.Where(x => x.CropPlantingID != Guid.Empty))
            {
                if (!newItemDictionary.ContainsKey(planting.CropPlantingID))
                {
                    if (uniquePlantingLinks.TryGetValue(planting.CropPlantingID, out var pLink))
                    {
                        newItemDictionary.Add(planting.CropPlantingID, new FertilityPlanSetRecordDto(pLink));
                    }
                    else
                    {
                        // Without a link, the row holds just the planting ID, so the editor still
                        // shows the planting.
                        newItemDictionary.Add(planting.CropPlantingID, new FertilityPlanSetRecordDto(planting.CropPlantingID));
                    }
                }
            }

            return newItemDictionary.Values.ToArray();
        }
    }
}
