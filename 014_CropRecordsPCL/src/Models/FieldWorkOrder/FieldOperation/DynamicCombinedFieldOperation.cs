/*
 * Gathers field operations and their related records in growable lists, then hands them out as one
 * CombinedFieldOperationDto. Callers fill the ten lists in any order. ToDto turns each list into
 * an array at the time of the call, so items added to a list later do not appear in a dto that was
 * already built.
 */
using CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;
using CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;
using CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;
using CropRecordsPCL.Models.Harvest.FieldOperationHarvest;
using CropRecordsPCL.Models.Seed.FieldOperationSeedRate;
using CropRecordsPCL.Models.Spraying.FieldOperationProduct;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public class DynamicCombinedFieldOperation
{
	/// <summary>
	/// Each list starts empty rather than null, so callers can add to it at once, and ToDto does
	/// not meet a null list unless a setter assigns one.
	/// </summary>
	public List<FieldOperationDto> FieldOperations { get; set; } = [];
	public List<FieldOperationProductDto> Products { get; set; } = [];
	public List<FieldOperationFertilizerDto> Fertilizers { get; set; } = [];
	public List<FieldOperationBlendDto> Blends { get; set; } = [];
	public List<FieldOperationSwatMapsDataDto> SwatMaps { get; set; } = [];
	public List<FieldOperationMappingDataDto> Mappings { get; set; } = [];
	public List<FieldOperationSeedRateDto> SeedRates { get; set; } = [];
	public List<FieldOperationGroundTruthDataDto> GroundTruths { get; set; } = [];
	public List<FieldOperationFieldWorkDto> FieldWorks { get; set; } = [];
	public List<FieldOperationHarvestDto> Harvests { get; set; } = [];

	/// <summary>
	/// Each array keeps the element order of its list, so any order the caller built up carries
	/// into the combined dto.
	/// </summary>
	public CombinedFieldOperationDto ToDto()
	{
		CombinedFieldOperationDto combinedFieldOperationDto = new()
		{
			FieldOperations = FieldOperations.ToArray(),
			Products = Products.ToArray(),
			Fertilizers = Fertilizers.ToArray(),
			Blends = Blends.ToArray(),
			SwatMaps = SwatMaps.ToArray(),
			Mappings = Mappings.ToArray(),
			SeedRates = SeedRates.ToArray(),
			GroundTruths = GroundTruths.ToArray(),
			FieldWorks = FieldWorks.ToArray(),
			Harvests = Harvests.ToArray()
		};
		return combinedFieldOperationDto;
	}
}
