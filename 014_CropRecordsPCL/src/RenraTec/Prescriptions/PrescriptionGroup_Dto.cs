/*
 * Two property bags for variable-rate prescriptions: a named group that holds a list of
 * prescription records, and the record type itself. Prescription_Dto implements
 * IVariableRatePrescriptionProperties and carries identifiers, file names, a Grid, a prescription
 * data object, farm UTM zone settings, field and farm references and a list of product layers.
 * Neither type has any behaviour beyond auto-properties, so nothing checks or links the values to
 * each other.
 */
using System;
using System.Collections.Generic;
using RenraTec.GIS;
using RenraTec.GIS.SurferGrid;
using RenraTec.Models;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;

namespace RenraTec.Prescriptions
{
    public class PrescriptionGroup_Dto
    {
        public string? FileName { get; set; }
        /// <summary>
        /// Starts as an empty list so a new group can be filled with Add straight away; it is null
        /// only if a caller assigns null.
        /// </summary>
        public List<Prescription_Dto> Prescriptions { get; set; } = new List<Prescription_Dto>();
    }

    public class Prescription_Dto : IVariableRatePrescriptionProperties
    {
        public Guid PrescriptionFileReferenceID { get; set; }
        public string? PrescriptionFileName { get; set; }
        public int CropYear { get; set; }
        public Guid VariableRatePrescriptionID { get; set; }
        public Guid FieldID { get; set; }
        public Guid CropPlantingID { get; set; }
        public Guid FarmContactID { get; set; }
        public Guid MapFileReferenceID { get; set; }
        public Guid MapFileReferenceID2 { get; set; }
        public Guid LegendFileReferenceID1 { get; set; }
        public Guid LegendFileReferenceID2 { get; set; }
        public string? MachineControllerType { get; set; }
        public string? PrescriptionFormat { get; set; }
        public string? PrescriptionJSON { get; set; }
        public bool Deleted { get; set; }
        public string? Notes { get; set; }
        public string? Description { get; set; }
        public DateTime PrescriptionDate { get; set; }
        public Guid FieldWorkOrderID { get; set; }
        public string? PrescriptionType { get; set; }
        public string? Map2Name { get; set; }
        public int NPKSTotalsCropYear { get; set; }
        public Grid? PrescriptionFieldSwatMapGrid { get; set; }
        public PrescriptionsData_Dto? PrescriptionData { get; set; }
        public string? FolderPath { get; set; }
        /// <summary>
        /// FarmUtmZone, FarmIsNorthernHemisphere and FarmUtmZoneNS are independent properties;
        /// nothing here keeps the flag and the N/S string in agreement, so whoever fills one must
        /// set the others to match.
        /// </summary>
        public int FarmUtmZone { get; set; }
        public bool FarmIsNorthernHemisphere { get; set; }
        public string? FarmUtmZoneNS { get; set; }
        public IFieldProperties? Field { get; set; }
        public IFarmProperties? Farm { get; set; }
        /// <summary>
        /// Starts empty, like Prescriptions in the group type, so layers can be added without a
        /// null check.
        /// </summary>
        public List<VRMRProduct> RxLayers { get; set; } = new List<VRMRProduct>();
        public string? CropGroup { get; set; }
    }
}
