/*
 * Holds one map entry's date, file reference, type and owner IDs; sorting a list of them puts the
 * newest first.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class FieldOrWODMap : System.IComparable<FieldOrWODMap>
    {
        public DateTime MapDate = DateTime.Now;
        public Guid MapFileReferenceID = Guid.Empty;
        public string MapType = "";
        public Guid FieldMapID = Guid.Empty;
        public Guid WeedObservationID = Guid.Empty;


        public int CompareTo(FieldOrWODMap other)
        {
            // Negating the date comparison reverses the order, so a later map compares as smaller.
            return -1 * MapDate.CompareTo(other.MapDate);
        }

    }

}
