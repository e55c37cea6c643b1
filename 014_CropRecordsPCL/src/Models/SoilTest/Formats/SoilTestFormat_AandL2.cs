/*
 * Declares the "AandL2" import layout, whose header-to-column table comes from
 * SoilTest_AandL.GetHeadersManualImport2 instead of being listed here.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_AandL2 : SoilTestFormat
        {
        public SoilTestFormat_AandL2()
            {
            ImportType = "AandL2";
            var headers = SoilTest_AandL.GetHeadersManualImport2();
            base.SetColumnHeaders(headers);
            }
        }
    }
