/*
 * Detects which known CSV column layout a tissue-test file uses, turns its lines into tissue
 * tests, and later saves the ones assigned to a field. ImportCSV tries each layout in a fixed
 * order and imports with the first one whose header validates. If none validates, it keeps the
 * layout with the most matching headers so its validation result can be shown. SaveImport then
 * saves only tests whose field assignment found at least one match.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class TissueTestImporter
    {
        DBInfo _dbinfo;

        public TissueTestImporter(DBInfo dbinfo)
        {
            _dbinfo = dbinfo;
        }

        public TissueTestParseResult ImportCSV(string CSVData, Guid FarmContactID, string ImportFilePath, string ImportFileName)
        {
            TissueTestParseResult parseResult = new TissueTestParseResult();
            parseResult.RawCSVData = CSVData;
            List<TissueTestRawImport> tissueTestRawImports = new List<TissueTestRawImport>();

            //Population of supported types.
            tissueTestRawImports.Add(new TissueTestRawImportTypeEldafen(_dbinfo));
            tissueTestRawImports.Add(new TissueTestRawImportTypeAandL(_dbinfo));
            tissueTestRawImports.Add(new TissueTestRawImportTypeEvdaRa(_dbinfo));
            tissueTestRawImports.Add(new TissueTestRawImportTypeNurtianyitics(_dbinfo));

            TissueTestRawImport tissueTestColumnMapping = null;
            // Starting at int.MinValue means the first failing layout is always kept, even with
            // zero matching headers, so a mapping is always chosen.
            int bestColumnMatch = int.MinValue;



            foreach (TissueTestRawImport tissueTestRawImport in tissueTestRawImports)
            {
                parseResult.ImportValidationResult = tissueTestRawImport.ValidateImportCSVFile(CSVData);

                if (parseResult.ImportValidationResult.Succeeded)
                {
                    parseResult.RawImportResult = tissueTestRawImport.ImportCSVFile(CSVData, FarmContactID, ImportFilePath, ImportFileName);
                    tissueTestColumnMapping = tissueTestRawImport;
                    bestColumnMatch = 0;

                    break;
                }
                else
                {
                    // Counts the header cells that matched for this layout.
                    int numberOfTheseHeadersMatch = parseResult.ImportValidationResult.Columns.Count(c => c.ColumnHeadingsMatch);
                    // The comparison is strictly greater, so on a tie the earlier layout in the
                    // list is kept.
                    if (numberOfTheseHeadersMatch > bestColumnMatch)
                    {
                        tissueTestColumnMapping = tissueTestRawImport;
                        bestColumnMatch = numberOfTheseHeadersMatch;
                    }
                }

            }

            //If the file has no match at all (column-wise) put this object on the validation result object.
            if (!parseResult.ImportValidationResult.Succeeded)
            {
                // Validates again so that the returned result describes the best layout rather
                // than the last one tried.
                parseResult.ImportValidationResult = tissueTestColumnMapping.ValidateImportCSVFile(CSVData);
            }



            return parseResult;
        }

        public TissueTestImportSaveResult SaveImport(TissueTestParseResult tissueTestParseResult)
        {
            TissueTestImportSaveResult result = new TissueTestImportSaveResult();

            // RawImportResult is filled only when a layout validated in ImportCSV; otherwise it is
            // null here.
            foreach (TissueTestImportResult r in tissueTestParseResult.RawImportResult.ImportedTissueTests)
            {

                // Tests with no assignment result or zero matches are skipped; these are the tests
                // ProblematicTissueTests lists.
                if (r.AssignFieldResult != null && r.AssignFieldResult.MatchCount > 0)
                {
                    r.TissueTest.Save();
                    result.NumberImported++;
                }
            }

            // Reports success even when no test qualified; NumberImported tells how many were
            // saved.
            result.Status = "Success";


            return result;
        }
    }
}
