/*
 * Carries one field's entry in the soil survey report: farm and field names, the soil survey
 * polygon ID, acres, and a list of soil components. SetField fills the names and ID and adds one
 * component entry per component of the cached polygon.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("Field")]
    public class SoilSurveyReportField
    {
        public string FarmName { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string PolygonID { get; set; } = "";
        public string Acres { get; set; } = "";

        public List<SoilSurveyReportField_CMP> FieldComponents { get; set; } = new List<SoilSurveyReportField_CMP>();

        public void SetField(
            ISoilSurveyPolygonCacheRepository soilSurveyPolygonCacheRepository,
            IFarm farm,
            IField field,
            SoilSurveyReportLegend legend,
            bool hideNonAgriculturalLand)
        {
            this.FarmName = farm.FarmName;
            this.FieldName = field.FieldName;
            this.PolygonID = field.SoilSurveyPolygonID.ToString();

            int polygonID = System.Convert.ToInt32(field.SoilSurveyPolygonID);
            ISoilSurveyPolygonCache iSoilSurveyPolygonCache = soilSurveyPolygonCacheRepository.GetByID(polygonID);
            // A polygon missing from the cache leaves FieldComponents as it was. Components are
            // appended, so calling SetField twice on one object adds them twice.
            if (iSoilSurveyPolygonCache.ExistsInDatabase)
            {
                foreach (SoilSurvey_CMP_Obj_V1 soilSurveyCMP_Obj_V1 in iSoilSurveyPolygonCache.SoilSurvey_Polygon_Obj_V1.Components)
                {
                    // With hideNonAgriculturalLand set, only components whose Profile is exactly
                    // "A" are kept.
                    if(hideNonAgriculturalLand && soilSurveyCMP_Obj_V1.Profile != "A")
                        continue;

                    SoilSurveyReportField_CMP soilSurveyPDFData_CMP = new SoilSurveyReportField_CMP();
                    soilSurveyPDFData_CMP.SetComponent(soilSurveyCMP_Obj_V1, legend);
                    this.FieldComponents.Add(soilSurveyPDFData_CMP);
                }
            }
        }
    }
}
