/*
 * Declares the "AandL4" import layout, whose header-to-column table comes from
 * SoilTest_AandL.GetHeadersManualImport4 instead of being listed here.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_AandL4 : SoilTestFormat
        {
        public SoilTestFormat_AandL4()
            {
            ImportType = "AandL4";
            var headers = SoilTest_AandL.GetHeadersManualImport4();
            base.SetColumnHeaders(headers);
            }
        }
    }
