/*
 * Grants a contact write access to a farm seed rate calculation only when Farm_Manager finds that
 * contact's link to the calculation's farm, the link exists in the database, and it marks a
 * consultant or farmer.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FarmSeedRateCalc_Manager
    {
        public static bool UserHasWriteAccess(this FarmSeedRateCalc farmseedratecalc, Contact contact)
        {
            bool rv = false;

            FarmContact farmcontact = Farm_Manager.GetFarmContact(new Farm_Desktop(farmseedratecalc.DBInfo, farmseedratecalc.FarmID), contact);

            if (farmcontact != null)
                if (farmcontact.ExistsInDatabase)
                    if (farmcontact.IsConsultant || farmcontact.IsFarmer)
                        rv = true;

            return rv;
        }
    }
}
