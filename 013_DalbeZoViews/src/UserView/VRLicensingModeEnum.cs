namespace DalbeZo.Views.UserView
{
    /// <summary>
    /// How a grower's or consultant group's variable-rate licence is set in the admin screens:
    /// stored as expiry ticks, -1 for perpetual and 0 for none.
    /// </summary>
    public enum VRLicensingModeEnum
    {
        Unlicensed,
        Perpetual,
        Expiry
    }
}
