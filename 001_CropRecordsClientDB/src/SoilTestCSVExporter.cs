/*
 * Writes a farm's soil tests to a CSV file. A heading row of FieldName and the soil test headings
 * comes first, then one row per soil test of each field, each row led by that field's name. A farm
 * with no soil tests gives a file holding only the heading row.
 */
using System.Collections.Generic;
using RenraTec.CSV;

namespace CropRecordsClientDB
{
    public class SoilTestCSVExporter
    {
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;
        public SoilTestCSVExporter(ClientDeviceUser clientDeviceUser, DBInfo dbinfo)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = dbinfo;
        }

        public bool Export(string filePath, Farm_Desktop farm)
        {
            CRCSV csv = new CRCSV();
            csv.AddHeadings(GetHeadingRow());
            foreach(Field field in farm.Fields())
            {
                foreach(SoilTest soilTest in FieldManager.SoilTests(field))
                {
                    csv.AddRow(GetRowListOfStrings(field, soilTest));
                }
            }
            
            csv.Save(filePath);
            // True is returned once Save completes; exceptions propagate to the caller.
            return true;
        }

        private List<string> GetRowListOfStrings(Field field, SoilTest test)
        {
            var row = new List<string>();
            row.Add(field.FieldName);
            // Values must keep the column order that AddHeadingsToList writes after FieldName, or
            // cells fall under the wrong headings.
            test.AddValuesToList(row);
            return row;
        }

        private List<string> GetHeadingRow()
        {
            var row = new List<string>() { "FieldName" };
            SoilTest.AddHeadingsToList(row);

            return row;
        }
    }
}
