/*
 * Mirrors one soil test record: identifiers and dates, nested submitter, grower, field and
 * previous-crop objects, the sampling layout by grid, zone and depth, lab results, and up to three
 * fertilizer guidelines. Nearly every value-type field is nullable, so a result the lab did not
 * report stays null instead of reading as zero. The classes only hold data and do no parsing,
 * conversion or checking between fields.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class EldafenSoilTest2
    {
        /// <summary>
        /// Id is a plain int, so a missing value reads as 0, while ReferenceNumber below is
        /// nullable.
        /// </summary>
        public int Id { get; set; }
        public int YearTested { get; set; }
        public string LabNumber { get; set; }
        /// <summary>
        /// Has the same int? type as ImportEldafenSoilTestResult.ReferenceNumber, so the value
        /// copies across without a cast and keeps null.
        /// </summary>
        public int? ReferenceNumber { get; set; }
        /// <summary>
        /// Created and Updated stay strings and are never parsed here, unlike the DateTime? fields
        /// below, so the two kinds of timestamp need different handling.
        /// </summary>
        public string Created { get; set; }
        public string Updated { get; set; }
        public DateTime? DateReceived { get; set; }
        public DateTime? DateReported { get; set; }
        public DateTime? DateSampled { get; set; }
        public int? LabBoxNumber { get; set; }
        public string UniqueId { get; set; }
        public string ElectronicId { get; set; }
        public string LabComment { get; set; }
        public string SampleId { get; set; }
        public bool? ManureApplied { get; set; }
        public EldafenSoilTestPreviousCrop PreviousCrop { get; set; }
        public string Sampler { get; set; }
        public EldafenSoilTestSubmitter Submitter { get; set; }
        public EldafenSoilTestGrower Grower { get; set; }
        public EldafenSoilTestField Field { get; set; }
        public string FieldComment { get; set; }
        public bool? IsGrid { get; set; }
        public bool? IsTop { get; set; }
        public int? GridNumber { get; set; }
        public int? NumberOfGrids { get; set; }
        /// <summary>
        /// Zones A and B each have a name and a depth kept as text, while the four numbered sample
        /// depths are integers.
        /// </summary>
        public string NameZoneA { get; set; }
        public string NameZoneB { get; set; }
        public int? DepthSample1 { get; set; }
        public int? DepthSample2 { get; set; }
        public int? DepthSample3 { get; set; }
        public int? DepthSample4 { get; set; }
        public string DepthSampleZoneA { get; set; }
        public string DepthSampleZoneB { get; set; }
        /// <summary>
        /// The two starting depths are nullable integers, separate from the numbered sample depths
        /// and the zone depth strings.
        /// </summary>
        public int? StartingDepth1 { get; set; }
        public int? StartingDepthSecondSample { get; set; }
        /// <summary>
        /// These three selections are separate objects from the CropSelection inside each
        /// fertilizerGuideline; the class does not link them.
        /// </summary>
        public EldafenSoilTestCropSelection CropSelection1 { get; set; }
        public EldafenSoilTestCropSelection CropSelection2 { get; set; }
        public EldafenSoilTestCropSelection CropSelection3 { get; set; }
        public string USDATextureClass { get; set; }
        /// <summary>
        /// The name of each result gives the nutrient, the unit and the extraction method or depth.
        /// The same nutrient may be int? under one method and double? under another, and an int?
        /// field cannot hold a fractional value.
        /// </summary>
        public double? AluminumPartsPerMillionKCl { get; set; }
        public int? AluminumPartsPerMillionM3 { get; set; }
        public double? AmmonicalNitrogenPoundsPerAcreDepth1 { get; set; }
        public double? AmmonicalNitrogenPoundsPerAcreDepth2 { get; set; }
        public double? AmmonicalNitrogenPoundsPerAcreDepth3 { get; set; }
        public double? BoronPartsPerMillionDTPA_S { get; set; }
        public double? BoronPartsPerMillionM3 { get; set; }
        public double? BufferPHSikora { get; set; }
        public double? BulkDensityGramsPerCM3 { get; set; }
        public int? CalciumPartsPerMillionM3 { get; set; }
        public int? ClayPercentageHyd { get; set; }
        public double? CopperPartsPerMillionDTPA_S { get; set; }
        public double? CopperPartsPerMillionM3 { get; set; }
        public int? ICPPhosphorusPartsPerMillionM3 { get; set; }
        public double? IronPartsPerMillionDTPA_S { get; set; }
        public double? IronPartsPerMillionM3 { get; set; }
        public double? MagnesiumPartsPerMillionM3 { get; set; }
        /// <summary>
        /// Spelled DPTA_S where the other micronutrient fields use DTPA_S, so any mapping by
        /// property name must use this exact spelling.
        /// </summary>
        public double? ManganesePartsPerMillionDPTA_S { get; set; }
        public double? ManganesePartsPerMillionM3 { get; set; }
        public double? NitrogenMineralizablePartsPerMillion { get; set; }
        public double? OrganicMatterPercentLOI { get; set; }
        public double? PHOneToOneDepth1 { get; set; }
        public double? PHOneToOneDepth2 { get; set; }
        public int? PhosphorusPartsPerMillionM3 { get; set; }
        public double? PotassiumPartsPerMillionM3 { get; set; }
        public double? SaltMmhosOneToOneDepth1 { get; set; }
        public double? SaltMmhosOneToOneDepth2 { get; set; }
        public int? SandPercentageHyd { get; set; }
        public int? SiltPercentageHyd { get; set; }
        public double? SodiumPartsPerMillionM3 { get; set; }
        public double? SolvitaPartsPerMillionCO2 { get; set; }
        public double? SulfurPartsPerMillionM3 { get; set; }
        public double? WaterHoldCapacityOneThirdBar { get; set; }
        public int? WaterSolubleCalciumPartsPerMillion { get; set; }
        public int? WaterSolubleMagnesiumPartsPerMillion { get; set; }
        public double? WaterSolublePhosphorusPartsPerMillion { get; set; }
        public int? WaterSolublePotassiumPartsPerMillion { get; set; }
        public int? WaterSolubleSodiumPartsPerMillion { get; set; }
        public int? WaterSolubleSulfurPartsPerMillion { get; set; }
        public double? ZincPartsPerMillionDTPA_S { get; set; }
        public int? ZincPartsPerMillionM3 { get; set; }
        public int? CalciumPartsPerMillion_Am_AC { get; set; }
        public double? CarbonatePercentDepth1 { get; set; }
        public double? CarbonatePercentDepth2 { get; set; }
        /// <summary>
        /// ChlorideCombined is stored as its own value; it is not computed from the two depth
        /// values.
        /// </summary>
        public int? ChloridePoundsPerAcreDepth1 { get; set; }
        public int? ChloridePoundsPerAcreDepth2 { get; set; }
        public int? ChlorideCombined { get; set; }
        public int? PotassiumPartsPerMillion_Am_AC { get; set; }
        public int? MagnesiumPartsPerMillion_Am_AC { get; set; }
        /// <summary>
        /// Nitrate for the four depths is held as whole pounds per acre, but the 0-to-24 and
        /// below-24 totals further down are double? and likewise are not derived from these.
        /// </summary>
        public int? NitrateNitrogenPoundsPerAcreDepth1 { get; set; }
        public int? NitrateNitrogenPoundsPerAcreDepth2 { get; set; }
        public int? NitrateNitrogenPoundsPerAcreDepth3 { get; set; }
        public int? NitrateNitrogenPoundsPerAcreDepth4 { get; set; }
        public int? SodiumPartsPerMillion_Am_AC { get; set; }
        public int? PhosphorusPartsPerMillionBray1 { get; set; }
        public int? PhosphorusPartsPerMillionBray2 { get; set; }
        public int? PhosphorusPartsPerMillionOlsen { get; set; }
        public int? SulfateSulfurPoundsPerAcreDepth1 { get; set; }
        public int? SulfateSulfurPoundsPerAcreDepth2 { get; set; }
        /// <summary>
        /// Percent base saturation values are stored as given; nothing here checks that they add to
        /// 100. PercentSaturationHydrogn keeps that exact spelling for any mapping by name.
        /// </summary>
        public double? PercentSaturationCalcium { get; set; }
        public double? PercentSaturationHydrogn { get; set; }
        public double? PercentSaturationMagnesium { get; set; }
        public double? PercentSaturationPotassium { get; set; }
        public double? PercentSaturationSodium { get; set; }
        /// <summary>
        /// The milliequivalent values and the cation exchange capacity are separate stored figures;
        /// the capacity is not summed from the others here.
        /// </summary>
        public double? CalciumMeq { get; set; }
        public double? CationExchangeCapacityMeq { get; set; }
        public double? HydrogenMeq { get; set; }
        public double? MagnesiumMeq { get; set; }
        public double? PotassiumMeq { get; set; }
        public double? SodiumMeq { get; set; }
        public double? NitrateNitrogenPoundsPerAcre0To24 { get; set; }
        public double? NitrateNitrogenPoundsPerAcreBelow24 { get; set; }
        /// <summary>
        /// These three start with a lower-case letter, unlike the other properties, which matters
        /// to any case-sensitive name mapping.
        /// </summary>
        public EldafenSoilTestFertilizerGuideline fertilizerGuideline1 { get; set; }
        public EldafenSoilTestFertilizerGuideline fertilizerGuideline2 { get; set; }
        public EldafenSoilTestFertilizerGuideline fertilizerGuideline3 { get; set; }
    }


    /// <summary>
    /// Pairs each nutrient's application method with the amount to apply, all as strings, so
    /// amounts stay text such as "0" or wording and must be parsed before any arithmetic.
    /// </summary>
    public class EldafenSoilTestFertilizerGuideline
    {
        public EldafenSoilTestCropSelection CropSelection { get; set; }
        public string BoronApplicationMethod { get; set; }
        public string BoronToApply { get; set; }
        public string ChlorideApplicationMethod { get; set; }
        public string ChlorideToApply { get; set; }
        public string CopperApplicationMethod { get; set; }
        public string CopperToApply { get; set; }
        public string IronApplicationMethod { get; set; }
        public string IronToApply { get; set; }
        public string LimeApplicationMethod { get; set; }
        /// <summary>
        /// Only lime carries its unit, tons, in the property name.
        /// </summary>
        public string LimeToApplyTons { get; set; }
        public string MagnesiumApplicationMethod { get; set; }
        public string MagnesiumToApply { get; set; }
        public string ManganeseApplicationMethod { get; set; }
        public string ManganeseToApply { get; set; }
        public string NitrogenApplicationMethod { get; set; }
        public string NitrogenToApply { get; set; }
        public string PhosphorusApplicationMethod { get; set; }
        public string PhosphorusToApply { get; set; }
        public string PotassiumApplicationMethod { get; set; }
        public string PotassiumToApply { get; set; }
        public string SulfurApplicationMethod { get; set; }
        public string SulfurToApply { get; set; }
        public string ZincApplicationMethod { get; set; }
        public string ZincToApply { get; set; }
    }

    /// <summary>
    /// Ties a crop and a guideline to an optional yield goal, which stays null when not given.
    /// </summary>
    public class EldafenSoilTestCropSelection
    {
        public EldafenSoilTestCropSelectionCrop Crop { get; set; }
        public EldafenSoilTestCropSelectionGuideLine GuideLine { get; set; }
        public double? YieldGoal { get; set; }
    }
}
