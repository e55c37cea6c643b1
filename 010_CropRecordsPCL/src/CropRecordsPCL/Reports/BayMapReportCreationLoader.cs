/*
 * Turns one bay map record into a BayMapReportCreation. It looks up the field name in the farm,
 * formats the creation date, and copies each of the three zone images, resized, into the temporary
 * directory. Any image that is missing from the database, or whose copy produced no file, is
 * replaced by a placeholder JPG.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.IO;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class BayMapReportCreationLoader
    {
        private IFarmRepository farmRepository;
        private ReportsHelper reportsHelper;

        public BayMapReportCreationLoader(IFarmRepository farmRepository, ReportsHelper reportsHelper)
        {
            this.farmRepository = farmRepository;
            this.reportsHelper = reportsHelper;
        }

        /// <summary>
        /// Loads all of the bay info for an iBayMap into a BayMapReportCreation
        /// </summary>
        public BayMapReportCreation LoadBayInfo(IBayMap baymapdetail, IFarm farm1, string tempDirectoryPath)
        {

            var retval = new BayMapReportCreation();
            // This loop scans the farm's fields for a matching FieldID. With no match FieldName
            // stays empty, and with several matches the last one wins.
            foreach (var thisfield in farmRepository.Fields(farm1))
            {
                if (thisfield.FieldID == baymapdetail.FieldID)
                {
                    retval.FieldName = thisfield.FieldName;
                }
            }
            retval.CropName = baymapdetail.ICropPlanting.CropsAndVarietiesPlantedString();

            // The creation date is stored as ticks. Formatting gives abbreviated month, two-digit
            // day and four-digit year.
            var mapDetailTicksLong = baymapdetail.DateCreatedTicks;
            var mapDetailDate = new DateTime(mapDetailTicksLong);

            retval.BayMapObsDate = mapDetailDate.ToString("MMM dd yyyy");

            var ifile1 = baymapdetail.IFileReference1;
            if (ifile1.ExistsInDatabase)
            {
                retval.Zone1MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(ifile1, tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100), CRImageResizeMode.ScaleToExactDimensions);
            }

            // This check also covers a reference that was not in the database. In that case the
            // path is still empty, File.Exists returns false, and the placeholder is used.
            if (!File.Exists(retval.Zone1MapPath))
            {
                retval.Zone1MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }

            // Backslashes become forward slashes, so the path uses one separator style in the
            // generated XML.
            retval.Zone1MapPath = retval.Zone1MapPath.Replace("\\", "/");


            var ifile2 = baymapdetail.IFileReference2;
            if (ifile2.ExistsInDatabase)
            {
                retval.Zone2MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(ifile2, tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100), CRImageResizeMode.ScaleToExactDimensions);
            }
            if (!File.Exists(retval.Zone2MapPath))
            {
                retval.Zone2MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }

            retval.Zone2MapPath = retval.Zone2MapPath.Replace("\\", "/");

            var ifile3 = baymapdetail.IFileReference3;
            if (ifile3.ExistsInDatabase)
            {
                retval.Zone3MapPath = IFileReference_Manager.CopyToTemporaryFileResized2(ifile3, tempDirectoryPath,
                    ReportsHelper.getFOPImageSize(59, 100), CRImageResizeMode.ScaleToExactDimensions);
            }
            if (!File.Exists(retval.Zone3MapPath))
            {
                retval.Zone3MapPath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
            }

            retval.Zone3MapPath = retval.Zone3MapPath.Replace("\\", "/");

            // Captions and notes are copied as they are, with no placeholder when they are empty.
            retval.Zone1MapCaption = baymapdetail.MapCaption1;
            retval.Zone2MapCaption = baymapdetail.MapCaption2;
            retval.Zone3MapCaption = baymapdetail.MapCaption3;


            retval.Notes = baymapdetail.Notes;



            return retval;

        }
    }
}
