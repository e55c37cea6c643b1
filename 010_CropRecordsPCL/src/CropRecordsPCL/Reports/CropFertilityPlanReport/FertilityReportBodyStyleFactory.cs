/*
 * Picks the column widths and font size for a fertility plan report body from the number of blends
 * the report has to show. The only public entry point maps the count to one of eight private
 * builders. Each builder returns a new FertilityReportBodyStyle with fixed values. More columns
 * get a smaller font and narrower columns: 10pt for up to four blends, 9pt for five, 8pt for six,
 * and 7pt from seven upward.
 */
using CropRecordsPCL;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
    public class FertilityReportBodyStyleFactory
    {
        /// <summary>
        /// Counts 0 through 4 all share the four-column layout. Any count outside 0–11, including
        /// negatives, gets the eight-column layout. For example, blendCount 12 gives 7pt text and a
        /// field name width of 32.
        /// </summary>
        public static FertilityReportBodyStyle GetBodyStyle(int blendCount)
        {
            // This starting instance is discarded on every path, because every case, including
            // default, reassigns bodyStyle.
            FertilityReportBodyStyle bodyStyle = new FertilityReportBodyStyle();
            switch (blendCount)
            {
                case 0: // 0 column
                case 1: // 1 column
                case 2: // 2 columns
                case 3: // 3 columns
                case 4: // 4 columns
                    bodyStyle = FourColumnStyle();
                    break;
                case 5: // 5 columns
                    bodyStyle = FiveColumnStyle();
                    break;
                case 6: // 6 columns
                    bodyStyle = SixColumnStyle();
                    break;
                case 7: // 7 columns
                    bodyStyle = SevenColumnStyle();
                    break;
                case 8: // 8 columns
                    bodyStyle = EightColumnStyle();
                    break;
                case 9: // 9 columns
                    bodyStyle = NineColumnStyle();
                    break;
                case 10: // 10 columns
                    bodyStyle = TenColumnStyle();
                    break;
                case 11: // 11 columns
                    bodyStyle = ElevenColumnStyle();
                    break;

                // Counts above 11 reuse the eight-column widths rather than shrinking further.
                default: // just go with 8 columns
                    bodyStyle = EightColumnStyle();
                    break;
            }
            return bodyStyle;
        }

        /// <summary>
        /// This is the widest layout and the only one at 10pt. It also serves reports with fewer
        /// than four blends, so those leave the same spare width.
        /// </summary>
        private static FertilityReportBodyStyle FourColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "10pt",

                FieldNameColumnWidth = 40,
                AcresWidth = 15,
                CropYearWidths = 27,
                BlendWidth = 25,
                NPKSWidth = 20,
                CostWidth = 24,
            };
            return bodyStyle;
        }

        /// <summary>
        /// The first step down from four columns: 9pt text, with the acres, blend and cost columns
        /// narrowed.
        /// </summary>
        private static FertilityReportBodyStyle FiveColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "9pt",

                FieldNameColumnWidth = 40,
                AcresWidth = 12,
                CropYearWidths = 27,
                BlendWidth = 21,
                NPKSWidth = 20,
                CostWidth = 22,
            };
            return bodyStyle;
        }

        /// <summary>
        /// At six columns the field name column narrows from 40 to 36 and the font drops to 8pt.
        /// </summary>
        private static FertilityReportBodyStyle SixColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "8pt",

                FieldNameColumnWidth = 36,
                AcresWidth = 10,
                CropYearWidths = 22,
                BlendWidth = 20,
                NPKSWidth = 20,
                CostWidth = 20,
            };
            return bodyStyle;
        }

        /// <summary>
        /// From seven columns on, the font stays at 7pt, and only the widths change between
        /// layouts.
        /// </summary>
        private static FertilityReportBodyStyle SevenColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "7pt",

                FieldNameColumnWidth = 36,
                AcresWidth = 10,
                CropYearWidths = 21,
                BlendWidth = 18,
                NPKSWidth = 18,
                CostWidth = 18,
            };
            return bodyStyle;
        }

        private static FertilityReportBodyStyle EightColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "7pt",

                FieldNameColumnWidth = 32,
                AcresWidth = 10,
                CropYearWidths = 19,
                BlendWidth = 17,
                NPKSWidth = 17,
                CostWidth = 17,
            };
            return bodyStyle;
        }

        /// <summary>
        /// The crop year width here is 17, narrower than the 19 used by both the eight- and
        /// ten-column layouts.
        /// </summary>
        private static FertilityReportBodyStyle NineColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "7pt",

                FieldNameColumnWidth = 32,
                AcresWidth = 10,
                CropYearWidths = 17,
                BlendWidth = 17,
                NPKSWidth = 17,
                CostWidth = 17,
            };
            return bodyStyle;
        }

        /// <summary>
        /// Only the blend width differs from the eight-column layout: 15 instead of 17.
        /// </summary>
        private static FertilityReportBodyStyle TenColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "7pt",

                FieldNameColumnWidth = 32,
                AcresWidth = 10,
                CropYearWidths = 19,
                BlendWidth = 15,
                NPKSWidth = 17,
                CostWidth = 17,
            };
            return bodyStyle;
        }

        /// <summary>
        /// At eleven columns the blend width falls to 13, while every other width matches the
        /// ten-column layout.
        /// </summary>
        private static FertilityReportBodyStyle ElevenColumnStyle()
        {
            var bodyStyle = new FertilityReportBodyStyle()
            {
                FontSize = "7pt",

                FieldNameColumnWidth = 32,
                AcresWidth = 10,
                CropYearWidths = 19,
                BlendWidth = 13,
                NPKSWidth = 17,
                CostWidth = 17,
            };
            return bodyStyle;
        }
    }
}
