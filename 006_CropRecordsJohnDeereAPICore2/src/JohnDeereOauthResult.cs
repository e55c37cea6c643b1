/*
 * Plain carriers for an identifier and an OAuth outcome. The result's strings start as empty text
 * and its flags as false, while CompanyOrFarmID has no initializer and stays null until set.
 */
using System.IO.Compression;
using System.Xml.Serialization;

namespace CropRecordsJohnDeereAPICore2
{
    public class CropRecordsCOFID
    {
        public string CompanyOrFarmID { get; set; }
    }
    public class CropRecordsOauthResult
    {
        public string Url { get; set; } = "";
        public bool Success { get; set; }
        public string MyJohnDeereToken { get; set; } = "";
        /// <summary>
        /// The token expiry is held as text; nothing here parses it into a date.
        /// </summary>
        public string MyJohnDeereTokenExpiry { get; set; } = "";
        public string MyJohnDeereTokenServer { get; set; } = "";
        public bool ValidTokenAlreadyExists { get; set; }
    }
}
