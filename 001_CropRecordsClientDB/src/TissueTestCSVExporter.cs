using System.Collections.Generic;
using RenraTec.CSV;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Writes one row per tissue test across all of a farm's fields, with the field name in front
    /// of the test columns.
    /// </summary>
    public class TissueTestCSVExporter
    {
        //-----------------------------------
        // PRIVATE FIELDS
        //-----------------------------------
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;

        public TissueTestCSVExporter(ClientDeviceUser clientDeviceUser, DBInfo dbinfo)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = dbinfo;
        }
        /// <summary>
        /// Generate a report and save it to a csv file
        /// </summary>
        /// <param name="filePath">The file path where the generated report should be saved</param>
        /// <param name="farm">The farm for which the report should be generated</param>
        /// <returns>A boolean indicating success or failure in writing the csv file</returns>
        public bool Export(string filePath, Farm_Desktop farm)
        {
            CRCSV crcsv = new CRCSV();

            crcsv.AddHeadings(GetHeadingRow());
            foreach (var field in farm.Fields())
            {
                foreach (var test in FieldManager.TissueTests(field))
                {
                    crcsv.AddRow(GetRowListOfStrings(field, test));
                }

            }
            // Returns true once Save returns; any failure comes back as an exception rather than
            // false.
            crcsv.Save(filePath);

            return true;
        }

        private List<string> GetRowListOfStrings(Field field, TissueTest test)
        {
            List<string> info = new List<string>();

            // The field name must stay first to line up with the "FieldName" heading.
            info.Add(field.FieldName); //Add the field name we don't have this anywhere else

            test.AddValuesToList(info); // add all the values of the test

            return info;

        }

        private List<string> GetHeadingRow()
        {
            List<string> headers = new List<string> { "FieldName" };

            // Heading and row columns come from TissueTest in matching order; both lists must
            // change together.
            TissueTest.AddHeadingsToList(headers);

            return headers;

        }
    }
}
