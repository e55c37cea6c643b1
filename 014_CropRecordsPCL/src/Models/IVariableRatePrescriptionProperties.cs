using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Stored fields of a variable-rate prescription, shared by the database row and its DTO so
    /// the copy helpers work in either direction.
    /// </summary>
    public interface IVariableRatePrescriptionProperties
    {
        Guid VariableRatePrescriptionID { get; set; }
        Guid FieldID { get; set; }
        Guid CropPlantingID { get; set; }
        Guid FarmContactID { get; set; }
        Guid MapFileReferenceID { get; set; }
        Guid MapFileReferenceID2 { get; set; }
        Guid LegendFileReferenceID1 { get; set; }
        Guid LegendFileReferenceID2 { get; set; }
        Guid PrescriptionFileReferenceID { get; set; }
        string PrescriptionFileName { get; set; }
        string MachineControllerType { get; set; }
        string PrescriptionFormat { get; set; }
        string PrescriptionJSON { get; set; }
        bool Deleted { get; set; }
        string Notes { get; set; }
        string Description { get; set; }
        DateTime PrescriptionDate { get; set; }
        Guid FieldWorkOrderID { get; set; }
        string PrescriptionType { get; set; }
        string Map2Name { get; set; }
        int NPKSTotalsCropYear { get; set; }
    }

    /// <summary>
    /// A stored variable-rate prescription with its linked field, planting and map files.
    /// </summary>
    public interface IVariableRatePrescription : IVariableRatePrescriptionProperties
    {
        IField IField { get; set; }
        ICropPlanting ICropPlanting { get; set; }
        IFileReference IMapFileReference1 { get; set; }
        IFileReference IMapFileReference2 { get; set; }
        IFileReference ILegendFileReference1 { get; set; }
        IFileReference ILegendFileReference2 { get; set; }
        void Save();
        bool Reload();
        void Delete();
        int IGetMaxSoilTestNYear(List<ISoilTestFieldArea> soilTestFieldAreas);
        List<int> IGetMostRecentThreeNYears(int maxNYear);
        ISoilTest ISoilTestForFieldArea(List<ISoilTest> allSoilTestsForFieldArea);
    }
}
