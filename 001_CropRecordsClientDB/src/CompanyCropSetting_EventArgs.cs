/*
 * Carries the company, setting and crop ids, all defaulting to Guid.Empty.
 */
namespace CropRecordsClientDB
{
    public class CompanyCropSetting_EventArgs : CR_EventArgs
    {
        public Guid CompanyID = Guid.Empty;
        public Guid CompanyCropSettingID = Guid.Empty;
        public Guid CropID = Guid.Empty;
    }


}
