/*
 * Carries one field assessment for a report with every value as a string, dates and plant stand
 * counts included, so each value arrives already formatted as text. Alongside the values it holds
 * paths to a consultant logo, a field map and five zone maps.
 */
namespace CropRecordsPCL.Models
{
    public class AssessmentModel
    {
        public string AcresDescription { get; set; }
        public string AcresGPS { get; set; }
        public string ConsultantLogoPath { get; set; }
        public string CropName { get; set; }
        public string DateChecked { get; set; }
        public string FarmName { get; set; }
        public string FieldMapPath { get; set; }
        public string FieldName { get; set; }
        public string LandLocation { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The average and the five zone counts are stored separately as text, and nothing here
        /// computes the average from the zones.
        /// </summary>
        public string PlantStandAvg { get; set; }
        public string PlantStandUnit { get; set; }
        public string PlantStandZone1 { get; set; }
        public string PlantStandZone2 { get; set; }
        public string PlantStandZone3 { get; set; }
        public string PlantStandZone4 { get; set; }
        public string PlantStandZone5 { get; set; }
        /// <summary>
        /// Each zone map path pairs by number with the PlantStandZone value of the same zone.
        /// </summary>
        public string Zone1MapPath { get; set; }
        public string Zone2MapPath { get; set; }
        public string Zone3MapPath { get; set; }
        public string Zone4MapPath { get; set; }
        public string Zone5MapPath { get; set; }
    }
}
