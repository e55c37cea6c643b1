/*
 * Builds variable-rate prescriptions as a three-level tree. The generator keeps crop plantings
 * plus seeding and fertilizing equipment; each crop planting keeps one prescription per equipment
 * item; and each prescription owns a VR_Calculation that it fills from the generator's settings.
 * Every Set method reconciles by ID: it adds wrappers for new IDs, drops those whose ID is gone,
 * and keeps existing wrappers with their state. Set the equipment lists and the company settings
 * before SetCropPlantings, because a new planting copies them only when it is created.
 * ValidatePrescriptions and GeneratePrescriptions then walk the tree, reapplying the generator's
 * settings to each calculation.
 */
#region Using Statements

using CropRecordsClientDB.Models.VariableRate;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO.Compression;

#endregion

namespace CropRecordsClientDB.Models.VariableRate
{
    public class VariableRatePrescriptionGenerator
    {
        /// <summary>
        /// Backing lists for the three reconciled sets; they change only item by item through the
        /// Set methods.
        /// </summary>
        private List<VariableRatePrescriptionGenerator_CropPlanting> vrpg_cropPlantings = new List<VariableRatePrescriptionGenerator_CropPlanting>();
        private List<VariableRatePrescriptionGenerator_SeedingEquipment> vrpg_seedingEquipment = new List<VariableRatePrescriptionGenerator_SeedingEquipment>();
        private List<VariableRatePrescriptionGenerator_FertilizingEquipment> vrpg_fertilizingEquipment = new List<VariableRatePrescriptionGenerator_FertilizingEquipment>();

        /// <summary>
        /// Exposes the live list, not a copy, so callers see later additions and removals.
        /// </summary>
        public List<VariableRatePrescriptionGenerator_CropPlanting> VariableRatePrescriptionGenerator_CropPlantings
        {
            get
            {
                return vrpg_cropPlantings;
            }
        }

        /// <summary>
        /// Overwritten with a new, saved batch on every GeneratePrescriptions call.
        /// </summary>
        public VRCalcBatch VRCalcBatch { get; set; }
        /// <summary>
        /// FertilityPlan and LandFormMod are read from here on each validate and generate call and
        /// handed to every calculation.
        /// </summary>
        public FertilityPlan FertilityPlan { get; set; }
        public LandFormMod LandFormMod { get; set; }
        /// <summary>
        /// PopulateColumnSeed, PopulateColumnFertilizer, Season, CropYear, SeedRateType,
        /// UseModifiedSeedRates, FertilizerRateType and YieldGoalRateType are read by
        /// ResetParameters on every validate or generate, so changes reach existing prescriptions
        /// on their next run.
        /// </summary>
        public bool PopulateColumnSeed { get; set; }
        public bool PopulateColumnFertilizer { get; set; } = true;
        public string Season { get; set; } = "Spring";
        public int CropYear { get; set; }
        /// <summary>
        /// Must be set before GeneratePrescriptions, which reads its DBInfo and FarmID;
        /// SetCropPlantings takes its own farm argument and does not set this property.
        /// </summary>
        public Farm_Desktop Farm { get; set; }
        public string FarmName { get; set; } = "";
        public string SeedRateType { get; set; } = "TKW";
        public bool UseModifiedSeedRates { get; set; } = true;
        public string FertilizerRateType { get; set; } = "Standard";
        public string YieldGoalRateType { get; set; } = "Standard";
        /// <summary>
        /// Also required by GeneratePrescriptions, which reads it for the batch's FarmContactID.
        /// </summary>
        public FarmContact FarmContact { get; set; }
        /// <summary>
        /// These three lists are handed by reference to crop plantings that SetCropPlantings
        /// creates later; plantings that already exist keep the lists they were given.
        /// </summary>
        public List<CompanyFertilizerLimit> CompanyFertilizerLimits { get; set; }
        public List<CompanyCropSetting> CompanyCropSettings { get; set; }
        public List<CompanyCropSetting> GrowerCompanyCropSettings { get; set; }

        /// <summary>
        /// Reconciles the tracked plantings with the given list by CropPlantingID. New plantings
        /// get the current equipment and company settings, while existing ones are left as they
        /// are. Plantings whose ID is absent from the list are dropped, so an empty list removes
        /// them all.
        /// </summary>
        public void SetCropPlantings(List<CropPlanting> cropPlantings, Farm_Desktop farm)
        {
            this.FarmName = farm.FarmName;

            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                // A duplicate ID later in the same input list is skipped here, because the first
                // copy has already been added.
                if (!vrpg_cropPlantings.Any(t => t.CropPlanting.CropPlantingID == cropPlanting.CropPlantingID))
                {
                    VariableRatePrescriptionGenerator_CropPlanting vrpg_cropPlanting = new VariableRatePrescriptionGenerator_CropPlanting(this, cropPlanting, farm);

                    // Append equipment to vrpg_cropPlanting ----------------------------------------
                    List<Equipment> equipment = new List<Equipment>();
                    // Fertilizing equipment is listed before seeding, so when both lists hold the
                    // same EquipmentID the prescription is built from the fertilizing entry and
                    // the seeding one is skipped as a duplicate.
                    foreach (VariableRatePrescriptionGenerator_FertilizingEquipment vrpg_fertilizingEquipment in this.vrpg_fertilizingEquipment)
                    {
                        equipment.Add(vrpg_fertilizingEquipment.Equipment);
                    }
                    foreach (VariableRatePrescriptionGenerator_SeedingEquipment vrpg_seedingEquipment in this.vrpg_seedingEquipment)
                    {
                        equipment.Add(vrpg_seedingEquipment.Equipment);
                    }
                    // The settings must be stored before SetEquipment, because SetEquipment passes
                    // them into each new prescription's constructor; setting them afterwards would
                    // leave those prescriptions holding the earlier, possibly null, lists.
                    vrpg_cropPlanting.SetCompanyFertilizerLimits(CompanyFertilizerLimits);
                    vrpg_cropPlanting.SetCompanyCropSettings(CompanyCropSettings);
                    vrpg_cropPlanting.SetGrowerCompanyCropSettings(GrowerCompanyCropSettings);

                    vrpg_cropPlanting.SetEquipment(equipment);

                    vrpg_cropPlantings.Add(vrpg_cropPlanting);
                }
            }

            // Removals are collected first and done afterwards, because removing from a List while
            // enumerating it throws InvalidOperationException.
            List<VariableRatePrescriptionGenerator_CropPlanting> toRemove = new List<VariableRatePrescriptionGenerator_CropPlanting>();
            foreach (VariableRatePrescriptionGenerator_CropPlanting vrpg_cropPlanting in this.vrpg_cropPlantings)
            {
                if (!cropPlantings.Any(t => t.CropPlantingID == vrpg_cropPlanting.CropPlanting.CropPlantingID))
                {
                    toRemove.Add(vrpg_cropPlanting);
                }
            }
            foreach (VariableRatePrescriptionGenerator_CropPlanting vrpg_cropPlanting in toRemove)
            {
                vrpg_cropPlantings.Remove(vrpg_cropPlanting);
            }
        }

        /// <summary>
        /// Reconciles seeding equipment by EquipmentID: new IDs get a wrapper, known IDs keep
        /// theirs, and IDs missing from the list are removed, so an empty list clears it. A null
        /// list throws when enumerated. Crop plantings that already exist are not updated; only
        /// later SetCropPlantings calls pick up the change.
        /// </summary>
        public void SetSeedingEquipment(List<Equipment> equipmentlist)
        {
            foreach (Equipment equipment in equipmentlist)
            {
                if(!this.vrpg_seedingEquipment.Any(t => t.Equipment.EquipmentID == equipment.EquipmentID))
                {
                    VariableRatePrescriptionGenerator_SeedingEquipment vrpg_seedingEquipment = new VariableRatePrescriptionGenerator_SeedingEquipment(equipment);
                    this.vrpg_seedingEquipment.Add(vrpg_seedingEquipment);
                }
            }
            
            List<VariableRatePrescriptionGenerator_SeedingEquipment> toRemove = new List<VariableRatePrescriptionGenerator_SeedingEquipment>();
            foreach (VariableRatePrescriptionGenerator_SeedingEquipment vrpg_seedingEquipment in this.vrpg_seedingEquipment)
            {
                if(!equipmentlist.Any(t => t.EquipmentID == vrpg_seedingEquipment.Equipment.EquipmentID))
                {
                    toRemove.Add(vrpg_seedingEquipment);
                }
            }
            foreach (VariableRatePrescriptionGenerator_SeedingEquipment vrpg_seedingEquipment in toRemove)
            {
                this.vrpg_seedingEquipment.Remove(vrpg_seedingEquipment);
            }
        }

        /// <summary>
        /// Same reconciliation as SetSeedingEquipment, applied to the fertilizing list.
        /// </summary>
        public void SetFertilizingEquipment(List<Equipment> equipmentlist)
        {
            foreach (Equipment equipment in equipmentlist)
            {
                if (!this.vrpg_fertilizingEquipment.Any(t => t.Equipment.EquipmentID == equipment.EquipmentID))
                {
                    VariableRatePrescriptionGenerator_FertilizingEquipment vrpg_fertilizingEquipment = new VariableRatePrescriptionGenerator_FertilizingEquipment(equipment);
                    this.vrpg_fertilizingEquipment.Add(vrpg_fertilizingEquipment);
                }
            }

            List<VariableRatePrescriptionGenerator_FertilizingEquipment> toRemove = new List<VariableRatePrescriptionGenerator_FertilizingEquipment>();
            foreach (VariableRatePrescriptionGenerator_FertilizingEquipment vrpg_fertilizingEquipment in this.vrpg_fertilizingEquipment)
            {
                if (!equipmentlist.Any(t => t.EquipmentID == vrpg_fertilizingEquipment.Equipment.EquipmentID))
                {
                    toRemove.Add(vrpg_fertilizingEquipment);
                }
            }
            foreach (VariableRatePrescriptionGenerator_FertilizingEquipment vrpg_fertilizingEquipment in toRemove)
            {
                this.vrpg_fertilizingEquipment.Remove(vrpg_fertilizingEquipment);
            }
        }

        /// <summary>
        /// Walks every planting and every prescription; each prescription first reapplies the
        /// generator's current settings.
        /// </summary>
        public void ValidatePrescriptions()
        {
            foreach (VariableRatePrescriptionGenerator_CropPlanting vrpg_cropPlanting in this.vrpg_cropPlantings)
            {
                vrpg_cropPlanting.ValidatePrescriptions();
            }
        }

        /// <summary>
        /// Creates and saves a fresh batch before any prescriptions are produced, so the batch
        /// exists even when no prescription comes back. Each planting then appends its non-null
        /// results to the shared list. Farm and FarmContact must be set, or the batch setup throws.
        /// </summary>
        public List<VariableRatePrescription> GeneratePrescriptions()
        {
            List<VariableRatePrescription> prescriptions = new List<VariableRatePrescription>();

            VRCalcBatch = new VRCalcBatch(Farm.DBInfo);
            VRCalcBatch.FarmID = Farm.FarmID;
            VRCalcBatch.FarmContactID = this.FarmContact.FarmContactID;
            VRCalcBatch.DateCreatedTicks = DateTime.UtcNow.Ticks;
            VRCalcBatch.Description = "";

            VRCalcBatch.Save();

            foreach (VariableRatePrescriptionGenerator_CropPlanting vrpg_cropPlanting in this.vrpg_cropPlantings)
            {
                vrpg_cropPlanting.GeneratePrescriptions(VRCalcBatch, prescriptions);
            }

            return prescriptions;
        }


    }

    /// <summary>
    /// One crop planting in the generator, holding a prescription per equipment item. The company
    /// settings must be set before SetEquipment, because new prescriptions capture the field values
    /// when they are constructed.
    /// </summary>
    public class VariableRatePrescriptionGenerator_CropPlanting
    {
        private VariableRatePrescriptionGenerator parent;

        private CropPlanting cropPlanting;

        private Farm_Desktop farm;

        private List<CompanyFertilizerLimit> companyFertilizerLimits;
        private List<CompanyCropSetting> companyCropSettings;
        private List<CompanyCropSetting> growerCompanyCropSettings;

        /// <summary>
        /// A BindingList raises ListChanged on each add and remove, so any bound listener sees
        /// reconciliation as it happens.
        /// </summary>
        public BindingList<VariableRatePrescriptionGenerator_CropPlanting_Prescription> Prescriptions { get; set; }

        public CropPlanting CropPlanting
        {
            get
            {
                return cropPlanting;
            }
            set
            {
                this.cropPlanting = value;
            }
        }

        public Farm_Desktop Farm
        {
            get
            {
                return farm;
            }
            set
            {
                this.farm = value;
            }
        }

        public VariableRatePrescriptionGenerator_CropPlanting(VariableRatePrescriptionGenerator parent, CropPlanting cropPlanting, Farm_Desktop farm)
        {
            this.parent = parent;
            this.cropPlanting = cropPlanting;
            this.farm = farm;

            this.Prescriptions = new BindingList<VariableRatePrescriptionGenerator_CropPlanting_Prescription>();
        }

        /// <summary>
        /// Reconciles prescriptions with the equipment list by EquipmentID, and an existing
        /// prescription keeps its calculation state when its ID is still present. Duplicate IDs in
        /// the list yield one prescription, built from the first occurrence.
        /// </summary>
        public void SetEquipment(List<Equipment> equipment)
        {
            foreach (Equipment equipment1 in equipment)
            {
                if (!Prescriptions.Any(t => t.Equipment.EquipmentID == equipment1.EquipmentID))
                {
                    VariableRatePrescriptionGenerator_CropPlanting_Prescription prescription = new VariableRatePrescriptionGenerator_CropPlanting_Prescription(this.parent, this.cropPlanting, equipment1, this.companyFertilizerLimits, this.companyCropSettings, this.growerCompanyCropSettings);
                    Prescriptions.Add(prescription);
                }
            }

            // Collected first, because removing from the BindingList while enumerating it would
            // throw.
            List<VariableRatePrescriptionGenerator_CropPlanting_Prescription> toRemove = new List<VariableRatePrescriptionGenerator_CropPlanting_Prescription>();
            foreach (VariableRatePrescriptionGenerator_CropPlanting_Prescription prescription in Prescriptions)
            {
                if (!equipment.Any(t => t.EquipmentID == prescription.Equipment.EquipmentID))
                {
                    toRemove.Add(prescription);
                }
            }
            foreach (VariableRatePrescriptionGenerator_CropPlanting_Prescription prescription in toRemove)
            {
                Prescriptions.Remove(prescription);
            }
        }

        /// <summary>
        /// These setters store the list reference only; prescriptions already created keep the list
        /// they were built with.
        /// </summary>
        public void SetCompanyFertilizerLimits(List<CompanyFertilizerLimit> companyFertilizerLimits)
        {
            this.companyFertilizerLimits = companyFertilizerLimits;
        }

        public void SetCompanyCropSettings(List<CompanyCropSetting> companyCropSettings)
        {
            this.companyCropSettings = companyCropSettings;
        }

        public void SetGrowerCompanyCropSettings(List<CompanyCropSetting> growerCompanyCropSettings)
        {
            this.growerCompanyCropSettings = growerCompanyCropSettings;
        }

        public void ValidatePrescriptions()
        {
            foreach (VariableRatePrescriptionGenerator_CropPlanting_Prescription prescription in this.Prescriptions)
            {
                prescription.ValidatePrescription();
            }
        }

        /// <summary>
        /// Appends into the caller's list rather than returning one, and leaves out a null result
        /// from any prescription.
        /// </summary>
        public void GeneratePrescriptions(VRCalcBatch batch, List<VariableRatePrescription> prescriptions)
        {
            foreach (VariableRatePrescriptionGenerator_CropPlanting_Prescription prescription in this.Prescriptions)
            {
                VariableRatePrescription variableRatePrescription = prescription.GeneratePrescription(batch);
                if (variableRatePrescription != null)
                {
                    prescriptions.Add(variableRatePrescription);
                }
            }
        }
    }

    /// <summary>
    /// One planting-and-equipment pair. It keeps a reference to the generator so that settings are
    /// read fresh on every validate and generate, while the company lists stay as they were at
    /// construction.
    /// </summary>
    public class VariableRatePrescriptionGenerator_CropPlanting_Prescription
    {
        private VariableRatePrescriptionGenerator generator;
        private VR_Calculation variableRateCalculation;
        private CropPlanting cropPlanting;
        private Equipment equipment;

        private List<CompanyFertilizerLimit> companyFertilizerLimits;
        private List<CompanyCropSetting> companyCropSettings;
        private List<CompanyCropSetting> growerCropSettings;

        /// <summary>
        /// Created on first read and then reused, so the same VR_Calculation carries over between
        /// validation and generation.
        /// </summary>
        public VR_Calculation VariableRateCalculation
        {
            get
            {
                if(variableRateCalculation == null)
                {
                    variableRateCalculation = new VR_Calculation();
                }

                return variableRateCalculation;
            }
        }
        public CropPlanting CropPlanting
        {
            get
            {
                return cropPlanting;
            }
            set
            {
                this.cropPlanting = value;
            }
        }

        public Equipment Equipment
        {
            get
            {
                return equipment;
            }
            set
            {
                this.equipment = value;
            }
        }

        public VariableRatePrescriptionGenerator_CropPlanting_Prescription(VariableRatePrescriptionGenerator generator, CropPlanting cropPlanting, Equipment equipment, List<CompanyFertilizerLimit> companyFertilizerLimits, List<CompanyCropSetting> companyCropSettings, List<CompanyCropSetting> growerCropSettings)
        {
            this.generator = generator;
            this.cropPlanting = cropPlanting;
            this.Equipment = equipment;
            this.companyFertilizerLimits = companyFertilizerLimits;
            this.companyCropSettings = companyCropSettings;
            this.growerCropSettings = growerCropSettings;
        }

        /// <summary>
        /// Settings are reapplied first, so validation uses the generator's current values rather
        /// than those from the last run.
        /// </summary>
        public void ValidatePrescription()
        {
            ResetParameters();
            this.VariableRateCalculation.ValidatePrescription(generator.LandFormMod, generator.FertilityPlan);
        }

        /// <summary>
        /// Copies the generator's current settings, plus this pair's planting, equipment and
        /// company lists, into the calculation. ValidatePrescription and GeneratePrescription both
        /// call it before doing their work, so a calculation never runs on stale settings.
        /// </summary>
        public void ResetParameters()
        {
            VR_Calculation vr = this.VariableRateCalculation;
            vr.CompanyCropSettings = this.companyCropSettings;
            vr.GrowerCompanyCropSettings = this.growerCropSettings;
            vr.CropPlanting = this.cropPlanting;
            vr.CropYear = generator.CropYear;
            vr.FertilizerRateType = generator.FertilizerRateType;
            vr.SeedRateType = generator.SeedRateType;
            vr.UseModifiedSeedRates = generator.UseModifiedSeedRates;
            vr.Season = generator.Season;
            vr.SetEquipment(this.equipment);
            vr.YieldGoalType = generator.YieldGoalRateType;
            vr.CompanyFertilizerLimits = this.companyFertilizerLimits;
            vr.PopulateColumnSeed = generator.PopulateColumnSeed;
            vr.PopulateColumnFertilizer = generator.PopulateColumnFertilizer;
        }

        /// <summary>
        /// Returns the calculation's result, which may be null; the crop planting caller drops null
        /// results.
        /// </summary>
        public VariableRatePrescription GeneratePrescription(VRCalcBatch batch)
        {
            ResetParameters();
            VariableRatePrescription variableRatePrescription = this.VariableRateCalculation.GeneratePrescription(batch, generator.LandFormMod, generator.FertilityPlan);
            return variableRatePrescription;
        }
    }

    /// <summary>
    /// Wraps one fertilizing equipment item; the generator matches wrappers to input equipment by
    /// EquipmentID.
    /// </summary>
    public class VariableRatePrescriptionGenerator_FertilizingEquipment
    {
        private Equipment equipment;
        public Equipment Equipment
        {
            get
            {
                return equipment;
            }
            set
            {
                this.equipment = value;
            }
        }

        public VariableRatePrescriptionGenerator_FertilizingEquipment(Equipment equipment)
        {
            this.equipment = equipment;
        }
    }

    /// <summary>
    /// Wraps one seeding equipment item; it is matched by EquipmentID like the fertilizing wrapper.
    /// </summary>
    public class VariableRatePrescriptionGenerator_SeedingEquipment
    {
        private Equipment equipment;
        public Equipment Equipment
        {
            get
            {
                return equipment;
            }
            set
            {
                this.equipment = value;
            }
        }

        public VariableRatePrescriptionGenerator_SeedingEquipment(Equipment equipment)
        {
            this.equipment = equipment;
        }

    }


}
