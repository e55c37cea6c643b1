/*
 * Extension methods that move a field work type one place up or down. Each swaps the item's
 * SortOrder with that of its neighbour in the list Common.FieldWorkTypes returns for the same
 * database and saves both rows. Each returns false when the item has no neighbour in that
 * direction or is not in the list.
 */
using System.Collections.Generic;


namespace CropRecordsClientDB{
    public static class FieldWorkType_Manager{

        /// <summary>
        /// Keeps the item seen just before the match; when the match comes first, PrevField is
        /// still null and nothing changes.
        /// </summary>
        public static bool MoveUp(this FieldWorkType fieldOperationType) {
            bool worked = false;
            List<FieldWorkType> List= Common.FieldWorkTypes(fieldOperationType.DBInfo);
            FieldWorkType PrevField = null ;
            foreach(FieldWorkType Ai in List) {
                if(Ai.FieldWorkTypeID==fieldOperationType.FieldWorkTypeID) {
                    if (PrevField != null) {
                        long PrevSort = PrevField.SortOrder; 
                        long ThisSort = fieldOperationType.SortOrder;
                        // Equal values are split so the swap still reorders the two items: with
                        // both at 5, this item gets 5 and the previous item gets 6.
                        if (PrevSort == ThisSort) ThisSort = ThisSort + 1;
                        fieldOperationType.SortOrder = PrevSort; 
                        PrevField.SortOrder = ThisSort;
                        fieldOperationType.Save();                      
                        PrevField.Save();                       
                        worked = true;
                    }
                    break;
                }
                PrevField=Ai;
            }
            return worked;
        }

        public static bool MoveDown(this FieldWorkType fieldOperationType) {
            bool worked = false;
            List<FieldWorkType> list= Common.FieldWorkTypes(fieldOperationType.DBInfo);
            // The flag is set when the item is found, so the next loop pass swaps with the
            // following item; when the item is last, the loop ends with worked still false.
            bool NextField = false;
            foreach(FieldWorkType Ai in list) {
                if(NextField) {
                    long NextSort = Ai.SortOrder;
                    long ThisSort = fieldOperationType.SortOrder;
                    // With both at 7, the next item gets 7 and this item gets 8.
                    if (NextSort == ThisSort) NextSort = NextSort + 1;
                    Ai.SortOrder = ThisSort;
                    fieldOperationType.SortOrder = NextSort;
                    Ai.Save();     
                    fieldOperationType.Save();     
                    worked = true;
                    break;
                }
                if(Ai.FieldWorkTypeID==fieldOperationType.FieldWorkTypeID) {
                    NextField = true;
                }
            }
            return worked;
        }

    }
}
