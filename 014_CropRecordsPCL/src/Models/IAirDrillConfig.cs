/*
 * One configuration of an air drill: its fertilizer placement, opener type, opener width with its
 * unit, and packer, plus save, delete and row ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAirDrillConfig
    {
        Guid AirDrillConfigID { get; set; }
        Guid AirDrillID { get; set; }
        string Description { get; set; }
        string FertPlacement { get; set; }
        string OpenerType { get; set; }
        double OpenerWidth { get; set; }
        string OpenerWidthUnit { get; set; }
        string Packer { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        Guid RowID();
        void Save();
    }
}
