using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class CompanyCropHealth_Manager
    {
        #region Move Up / Down

        /// <summary>
        /// This swaps SortOrder with the entry just before this one in the company's list and saves
        /// both. It returns false if the list is empty, if this entry is first, or if its ID is not
        /// in the list.
        /// </summary>
        public static bool MoveUp(this CompanyCropHealth companyCropHealth)
        {
            bool toReturn = false;

            // The order of this list defines what "previous" means, so the swap depends on the
            // order CompanyCropHealths returns.
            List<CompanyCropHealth> companyDispositions = Company_Manager.CompanyCropHealths(companyCropHealth.Company);
            CompanyCropHealth previousDisposition = null;
            foreach (CompanyCropHealth cd in companyDispositions)
            {
                //this checks if this is the one we are sorting
                if (cd.CompanyCropHealthID == companyCropHealth.CompanyCropHealthID)
                {
                    //if the previous one is null, then this one was at the top of the list, so it can't be moved up.  
                    //just going to break out of the loop
                    if (previousDisposition == null)
                    {
                        // This entry is already first in the list. Nothing is changed or saved.
                        break;
                    }

                    //grabbing the values to make the swap easier
                    long tempID = previousDisposition.SortOrder;
                    // The value is read from the passed-in object, not from the list copy that has
                    // the same ID.
                    long repTempID = companyCropHealth.SortOrder;

                    //put in a check for equal values
                    if (tempID == repTempID)
                    {
                        // If both entries share a SortOrder, a plain swap changes nothing. With
                        // both at 4, this entry becomes 4 and the previous one becomes 5, so they
                        // end up in distinct positions.
                        repTempID++;
                    }

                    //putting in the swapped values
                    companyCropHealth.SortOrder = tempID;
                    previousDisposition.SortOrder = repTempID;

                    // Both rows are saved one after the other. If the second save fails, only the
                    // first change is kept.
                    companyCropHealth.Save();
                    previousDisposition.Save();

                    toReturn = true;

                    break;
                }
                //keeping track of the last one in case we need to swap 
                else
                {
                    previousDisposition = cd;
                }

            }

            return toReturn;
        }

        /// <summary>
        /// This swaps SortOrder with the entry right after this one and saves both. It returns
        /// false if the list is empty, if this entry is last, or if its ID is not in the list.
        /// </summary>
        public static bool MoveDown(this CompanyCropHealth companyCropHealth)
        {
            bool toReturn = false;

            List<CompanyCropHealth> companyDispositions = Company_Manager.CompanyCropHealths(companyCropHealth.Company);
            // This is set when the loop reaches this entry, so the swap happens on the following
            // iteration.
            bool swapNextOne = false;
            foreach (CompanyCropHealth cd in companyDispositions)
            {

                //if the firmOp was on the last one, then swapNextOne would be true, so we'd just use the swap values anyway. 
                //this just makes sure the current index is changed at the end of the loop and prevents multiple swaps if there is an index error on the two operations
                if (swapNextOne)
                {
                    //grabbing the values to make the swap easier
                    long tempID = cd.SortOrder;
                    long repTempID = companyCropHealth.SortOrder;

                    //put in a check for equal values. just in case
                    if (tempID == repTempID)
                    {
                        // If the two values are equal, for example both 4, this entry gets 5 and
                        // the next entry keeps 4, so this entry moves after it.
                        tempID++;
                    }

                    //putting in the swapped values
                    cd.SortOrder = repTempID;
                    companyCropHealth.SortOrder = tempID;

                    // Both rows are saved one after the other. If the second save fails, only the
                    // first change is kept.
                    cd.Save();
                    companyCropHealth.Save();

                    toReturn = true;

                    break;
                }
                //this checks if this is the one we are sorting and notifies the loop to stop the next time through
                else if (cd.CompanyCropHealthID == companyCropHealth.CompanyCropHealthID)
                {
                    // There is no break here. The loop goes on one more step to reach the next
                    // entry. If this entry is last, the loop ends and the method returns false.
                    swapNextOne = true;
                }
            }

            return toReturn;
        }

        #endregion

        #region User Access

        public static bool UserHasWriteAccess(this CompanyCropHealth companycrophealth, Contact contact)
        {
            // This builds a Company from the stored CompanyID rather than from a loaded navigation
            // property.
            return Company_Manager.UserHasWriteAccess(new Company(companycrophealth.DBInfo, companycrophealth.CompanyID), contact);
        }

        #endregion
    }
}
