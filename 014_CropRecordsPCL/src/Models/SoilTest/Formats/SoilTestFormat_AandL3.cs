/*
 * Declares the "AandL3" import layout, whose header-to-column table comes from
 * SoilTest_AandL.GetHeadersManualImport3 instead of being listed here.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_AandL3 : SoilTestFormat
        {
        public SoilTestFormat_AandL3()
            {
            ImportType = "AandL3";
            var headers = SoilTest_AandL.GetHeadersManualImport3();
            base.SetColumnHeaders(headers);
            }
        }
    }
