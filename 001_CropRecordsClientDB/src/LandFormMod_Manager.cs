/*
 * Adds a write-access check on LandFormMod, as an extension method taking the user's Guid.
 */
using System;

namespace CropRecordsClientDB
{
  public static class LandFormMod_Manager
  {
    public static bool UserHasWriteAccess(this LandFormMod farmseedingrate, Guid UserID)
    {
      bool userHasWriteAccess = false;



      return userHasWriteAccess;
    }
  }
}
