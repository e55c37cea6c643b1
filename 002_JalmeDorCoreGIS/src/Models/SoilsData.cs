/*
 * Loads two CSV tables into memory and builds lookups over them. In each table row 0 is the
 * header, mapped from column name to column index, and data rows start at index 1. The map-unit
 * table is indexed from its "map_unit" value to a single row index. The joined table is indexed
 * from "POLY_ID" to a list of row indexes, because one polygon can occupy several rows.
 */
using CropRecordsPCL.Helper.CSVReadWrite;

namespace JalmeDor.Core.GIS.Models
{
    public class SoilsData
    {
        public SoilsData(string mapUnitSoilSlopePositionsSourceCSVFile, string joinedCMPCRTSoilNameCSVFile)
        {
            MapUnitSoilSlopePositions = ReadCSV(mapUnitSoilSlopePositionsSourceCSVFile);
            ColumnLookupMapUnit = new Dictionary<string, int>();
            // An empty file makes row 0 out of range. A repeated header name throws from
            // Dictionary.Add.
            for(int i = 0; i < MapUnitSoilSlopePositions[0].Length; i++)
            {
                ColumnLookupMapUnit.Add(MapUnitSoilSlopePositions[0][i], i);
            }
            // Throws KeyNotFoundException if the header has no "map_unit" column.
            MapUnitColumnID = ColumnLookupMapUnit["map_unit"];
            MapUnitLookUp = new Dictionary<string, int>();
            for (int i = 1; i < MapUnitSoilSlopePositions.Count; i++)
            {
                string mapUnit = MapUnitSoilSlopePositions[i][MapUnitColumnID];
                // Each map unit must appear on only one row; a repeated value throws here.
                MapUnitLookUp.Add(mapUnit, i);
            }

            JoinedCMPCRTSoilName = ReadCSV(joinedCMPCRTSoilNameCSVFile);
            ColumnLookupJoined = new Dictionary<string, int>();
            for (int i = 0; i < JoinedCMPCRTSoilName[0].Length; i++)
            {
                ColumnLookupJoined.Add(JoinedCMPCRTSoilName[0][i], i);
            }
            int polyColumnIDCMPMapUnit = ColumnLookupJoined["POLY_ID"];
            PolygonLookUp = new Dictionary<string, List<int>>();
            // Rows are grouped by polygon: if rows 2 and 5 both have POLY_ID "17",
            // PolygonLookUp["17"] becomes [2, 5], in file order.
            for (int i = 1; i < JoinedCMPCRTSoilName.Count; i++)
            {
                string PolygonID = JoinedCMPCRTSoilName[i][polyColumnIDCMPMapUnit];
                if (!PolygonLookUp.TryGetValue(PolygonID, out var lineNumberList))
                {
                    lineNumberList = new List<int>();
                    PolygonLookUp.Add(PolygonID, lineNumberList);
                }
                lineNumberList.Add(i);
            }
        }

        private static List<string[]> ReadCSV(string path)
        {
            var reader = new CsvReader();
            var text = System.IO.File.ReadAllText(path);

            return reader.Read(text).ToList();
        }

        public List<string[]> MapUnitSoilSlopePositions { get; }

        public Dictionary<string, int> ColumnLookupMapUnit { get; }

        public int MapUnitColumnID { get; }
        // MapUnit -> MapUnit line index
        public Dictionary<string, int> MapUnitLookUp { get; }

        public List<string[]> JoinedCMPCRTSoilName { get; }

        public Dictionary<string, int> ColumnLookupJoined { get; }
        public Dictionary<string, List<int>> PolygonLookUp { get; }
    }
}
