namespace CropRecordsClientDB
{
  public static class FarmZoneConfig_Manager
  {
    /// <summary>
    /// The config has no access rule of its own. Whoever may write the farm given by FarmID may
    /// write its zone config; otherwise the result is false.
    /// </summary>
    public static bool UserHasWriteAccess(this FarmZoneConfig farmzoneconfig, Contact contact)
    {
      bool userHasWriteAccess = false;

      //Check to see if the user has access to the top level object, in this case Farms.  If they do have access then allow writes
      if (Farm_Manager.UserHasWriteAccess(new Farm_Desktop(farmzoneconfig.DBInfo, farmzoneconfig.FarmID), contact) == true)
      {
        userHasWriteAccess = true;
      }

      return userHasWriteAccess;
    }
  }
}
