/*
 * Builds a GeneralFarmReportXML from a farm report for the PDF printer. It creates a time-named
 * working folder under the daily temp directory and fills in the header fields from either the
 * signed-in device user's contact or the report's farm contact. It copies the user's logo into
 * that folder when one is stored. Body text, attention and fax come only from version 1 report
 * data.
 */
using System;
using System.IO;

using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    public class GeneralFarmReportLoader
    {


        private IClientDeviceUser m_ClientDeviceUser;
        private ITempDirectoryPaths m_tempDirectoryPaths;

        public GeneralFarmReportLoader(IClientDeviceUser clientDeviceUser, ITempDirectoryPaths tempDirectoryPaths)
        {
            m_ClientDeviceUser = clientDeviceUser;
            m_tempDirectoryPaths = tempDirectoryPaths;
        }



        public GeneralFarmReportXML LoadReport(IGeneralFarmReport generalfarmreport, bool printAsMe)
        {

            GeneralFarmReportXML xml = new GeneralFarmReportXML();

            // The folder is named by the current time, for example 14:30:05 gives "143005", so two
            // loads in the same second share one folder.
            xml.TempDirectoryPath = Path.Combine(m_tempDirectoryPaths.TempDirectoryDaily.ToString(), DateTime.Now.ToString("HHmmss"));
            if (Directory.Exists(xml.TempDirectoryPath) == false) { Directory.CreateDirectory(xml.TempDirectoryPath); }


            xml.FarmName = generalfarmreport.IFarm.FarmName;
            xml.DatePrinted = DateTime.Now.ToLongDateString();

            IContact contact = m_ClientDeviceUser.IContact();


            // printAsMe picks the signed-in user's contact over the farm contact for both the name
            // and the cell number.
            xml.CreatedBy = printAsMe ? contact.FullName : generalfarmreport.IFarmContact.IContact.FullName;


            // The "cell:" prefix is added even when the number is empty, which gives just "cell:".
            xml.Cellular = printAsMe ? "cell:" + contact.Cellular : "cell:" + generalfarmreport.IFarmContact.IContact.Cellular;


            IFileReference habLogo = contact.ILogoFileReference();
            // The logo is always taken from the signed-in user's contact, whatever printAsMe is.
            if (habLogo != null)
            {
                if (habLogo.ExistsInDatabase)
                {
                   xml.ConsultantLogoPath = habLogo.CopyToTemporaryFile(xml.TempDirectoryPath);
                }
            }

            // If no logo was copied, the path is still the default "" and File.Exists("") is
            // false, so it stays "". A copied path whose file is missing is also reset to "".
            if (File.Exists(xml.ConsultantLogoPath) == false)
            {
                xml.ConsultantLogoPath = "";
            }


            // Windows separators become forward slashes, so C:\tmp\143005\logo.png becomes
            // C:/tmp/143005/logo.png.
            xml.ConsultantLogoPath = xml.ConsultantLogoPath.Replace("\\", "/");


            var data = generalfarmreport.GetReportData();


            // Any other data type leaves Attention, Fax and ReportTextRTF as empty strings.
            if (data is GeneralFarmReport_Data_V1 v1)
            {
                    xml.Attention = v1.Attention;
                    xml.Fax = v1.FaxNumber;
                 xml.ReportTextRTF = v1.ReportTextRTF;
            }




            return xml;
        }




    }
}
