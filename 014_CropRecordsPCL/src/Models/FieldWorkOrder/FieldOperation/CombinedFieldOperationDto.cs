/*
 * Groups field operations with their related product, fertilizer, blend, SWAT map, mapping, seed
 * rate, ground truth, field work and harvest records. Each kind is held in its own array within
 * one object.
 */
using CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;
using CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;
using CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;
using CropRecordsPCL.Models.Harvest.FieldOperationHarvest;
using CropRecordsPCL.Models.Seed.FieldOperationSeedRate;
using CropRecordsPCL.Models.Spraying.FieldOperationProduct;

namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public class CombinedFieldOperationDto
{
    /// <summary>
    /// Every array starts empty rather than null, so consumers can enumerate a freshly created or
    /// partly filled instance without null checks.
    /// </summary>
    public FieldOperationDto[] FieldOperations { get; set; } = [];
    public FieldOperationProductDto[] Products { get; set; } = [];
    public FieldOperationFertilizerDto[] Fertilizers { get; set; } = [];
    public FieldOperationBlendDto[] Blends { get; set; } = [];
    public FieldOperationSwatMapsDataDto[] SwatMaps { get; set; } = [];
    public FieldOperationMappingDataDto[] Mappings { get; set; } = [];
    public FieldOperationSeedRateDto[] SeedRates { get; set; } = [];
    public FieldOperationGroundTruthDataDto[] GroundTruths { get; set; } = [];
    public FieldOperationFieldWorkDto[] FieldWorks { get; set; } = [];
    public FieldOperationHarvestDto[] Harvests { get; set; } = [];
}
