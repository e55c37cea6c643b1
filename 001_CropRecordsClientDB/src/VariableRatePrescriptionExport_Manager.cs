/*
 * Decides write access for a prescription export from the contact's link to the export's farm.
 * Farm_Manager looks up the FarmContact, and writing is allowed only when that record exists and
 * is marked consultant or farmer. Any other case returns false.
 */
using System;

namespace CropRecordsClientDB
{
  public static class VariableRatePrescriptionExport_Manager
  {
    public static bool UserHasWriteAccess(this VariableRatePrescriptionExport variablerateprescriptionexport, Contact contact)
    {
      bool userHasWriteAccess = false;

      // An empty FarmID skips the farm lookup and leaves access denied.
      if (variablerateprescriptionexport.FarmID != Guid.Empty)
      {
        Farm_Desktop farm = new Farm_Desktop(variablerateprescriptionexport.DBInfo, variablerateprescriptionexport.FarmID);
        FarmContact farmContact = Farm_Manager.GetFarmContact(farm, contact);

        if ((farmContact != null) && (farmContact.ExistsInDatabase))
        {
          if ((farmContact.IsConsultant) || (farmContact.IsFarmer))
          {
            userHasWriteAccess = true;
          }
        }
      }

      return userHasWriteAccess;
    }
  }
}
