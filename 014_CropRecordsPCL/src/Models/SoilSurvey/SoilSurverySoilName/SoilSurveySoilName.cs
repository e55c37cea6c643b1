/*
 * Carries a soil survey soil-name record as a plain DTO and copies it to and from any
 * ISoilSurveySoilNameProperties implementation. ToDto and FromDto move the raw stored values field
 * for field, and FromDto copies the ID only on request. ToDtoFormatted instead swaps selected code
 * fields for their chart entry classes and expands abbreviations in the soil name. VRZone works
 * from that formatted copy to pick a zone from soil order and subgroup.
 */
using static CropRecordsPCL.SoilSurvey.SoilSurvey_Charts;
using CropRecordsPCL.SoilSurvey;
using RenraTec.SoilSurvey;

namespace CropRecordsPCL.Models.SoilSurvey.SoilSurverySoilName
{
    // DTO class
    public class SoilSurveySoilNameDto : ISoilSurveySoilNameProperties
    {
        /// <summary>
        /// ToDto and ToDtoFormatted always copy this; FromDto copies it only when includeId is
        /// true.
        /// </summary>
        public Guid SoilSurveySoilNameID { get; set; }

        // ISoilSurveySoilNameProperties Implementation
        public string SoilID { get; set; } = string.Empty;
        /// <summary>
        /// Every string defaults to empty, so a freshly built DTO holds no null strings until a
        /// source assigns one.
        /// </summary>
        public string Province { get; set; } = string.Empty;
        public string SoilCode { get; set; } = string.Empty;
        public string Modifier { get; set; } = string.Empty;
        public string Profile { get; set; } = string.Empty;
        public string SoilName { get; set; } = string.Empty;
        public string Kind { get; set; } = string.Empty;
        public string WaterTBL { get; set; } = string.Empty;
        public string RootRestri { get; set; } = string.Empty;
        public string RestrType { get; set; } = string.Empty;
        public string Drainage { get; set; } = string.Empty;
        public string PMTex1 { get; set; } = string.Empty;
        public string PMTex2 { get; set; } = string.Empty;
        public string PMTex3 { get; set; } = string.Empty;
        public string PMChem1 { get; set; } = string.Empty;
        public string PMChem2 { get; set; } = string.Empty;
        public string PMChem3 { get; set; } = string.Empty;
        public string MDep1 { get; set; } = string.Empty;
        public string MDep2 { get; set; } = string.Empty;
        public string MDep3 { get; set; } = string.Empty;
        public string Order2 { get; set; } = string.Empty;
        public string GGroup2 { get; set; } = string.Empty;
        public string SGroup2 { get; set; } = string.Empty;
        public string Order3 { get; set; } = string.Empty;
        public string GGroup3 { get; set; } = string.Empty;
        public string SGroup3 { get; set; } = string.Empty;
    }

    // extensions
    public static class SoilSurveySoilNamePropertiesExtensions
    {
        /// <summary>
        /// Copies the raw values unchanged, unlike ToDtoFormatted; a round trip through FromDto
        /// reproduces the source.
        /// </summary>
        public static SoilSurveySoilNameDto ToDto(this ISoilSurveySoilNameProperties source)
        {
            return new SoilSurveySoilNameDto()
            {
                SoilSurveySoilNameID = source.SoilSurveySoilNameID,
                SoilID = source.SoilID,
                Province = source.Province,
                SoilCode = source.SoilCode,
                Modifier = source.Modifier,
                Profile = source.Profile,
                SoilName = source.SoilName,
                Kind = source.Kind,
                WaterTBL = source.WaterTBL,
                RootRestri = source.RootRestri,
                RestrType = source.RestrType,
                Drainage = source.Drainage,
                PMTex1 = source.PMTex1,
                PMTex2 = source.PMTex2,
                PMTex3 = source.PMTex3,
                PMChem1 = source.PMChem1,
                PMChem2 = source.PMChem2,
                PMChem3 = source.PMChem3,
                MDep1 = source.MDep1,
                MDep2 = source.MDep2,
                MDep3 = source.MDep3,
                Order2 = source.Order2,
                GGroup2 = source.GGroup2,
                SGroup2 = source.SGroup2,
                Order3 = source.Order3,
                GGroup3 = source.GGroup3,
                SGroup3 = source.SGroup3
            };
        }

        /// <summary>
        /// Overwrites every descriptive field on the target, including with empty strings, so a
        /// partly filled source clears fields on the target.
        /// </summary>
        public static void FromDto(this ISoilSurveySoilNameProperties target, ISoilSurveySoilNameProperties source, bool includeId = false)
        {
            target.SoilID = source.SoilID;
            target.Province = source.Province;
            target.SoilCode = source.SoilCode;
            target.Modifier = source.Modifier;
            target.Profile = source.Profile;
            target.SoilName = source.SoilName;
            target.Kind = source.Kind;
            target.WaterTBL = source.WaterTBL;
            target.RootRestri = source.RootRestri;
            target.RestrType = source.RestrType;
            target.Drainage = source.Drainage;
            target.PMTex1 = source.PMTex1;
            target.PMTex2 = source.PMTex2;
            target.PMTex3 = source.PMTex3;
            target.PMChem1 = source.PMChem1;
            target.PMChem2 = source.PMChem2;
            target.PMChem3 = source.PMChem3;
            target.MDep1 = source.MDep1;
            target.MDep2 = source.MDep2;
            target.MDep3 = source.MDep3;
            target.Order2 = source.Order2;
            target.GGroup2 = source.GGroup2;
            target.SGroup2 = source.SGroup2;
            target.Order3 = source.Order3;
            target.GGroup3 = source.GGroup3;
            target.SGroup3 = source.SGroup3;

            // Keeping this false lets the target keep its own SoilSurveySoilNameID while taking
            // the other values.
            if (includeId)
            {
                target.SoilSurveySoilNameID = source.SoilSurveySoilNameID;
            }
        }

        /// <summary>
        /// Returns a display copy. The soil name, water table, root restriction and its type,
        /// drainage, PMTex1 and PMTex2, PMChem1, MDep1, Order3, GGroup3 and SGroup3 are replaced by
        /// chart entry classes or expanded text. The other fields keep their raw values. Because
        /// the converted fields no longer hold codes, passing this result to FromDto writes the
        /// display text onto the target.
        /// </summary>
        public static SoilSurveySoilNameDto ToDtoFormatted(this ISoilSurveySoilNameProperties source)
        {
            // SGroup3 is looked up within the great group's entry class, so its result depends on
            // GGroup3. Because an object initializer cannot read its own earlier assignment, the
            // great-group lookup is run a second time for it.
            SoilSurveySoilNameDto soilSurveySoilName = new()
            {
                SoilSurveySoilNameID = source.SoilSurveySoilNameID,
                SoilID = source.SoilID,
                Province = source.Province,
                SoilCode = source.SoilCode,
                Modifier = source.Modifier,
                Profile = source.Profile,
                SoilName = SoilSurvey_SoilName_Manager.ReplaceSoilNameAbbreviations(source.SoilName),
                Kind = source.Kind,
                WaterTBL = WaterTable.GetTableEntry(source.WaterTBL).EntryClass,
                RootRestri = RootRestriction.GetTableEntry(source.RootRestri).EntryClass,
                RestrType = RootRestrictionType.GetTableEntry(source.RestrType).EntryClass,
                Drainage = Drainage.GetTableEntry(source.Drainage).EntryClass,
                PMTex1 = PMTexture.GetTableEntry(source.PMTex1).EntryClass,
                PMTex2 = PMTexture.GetTableEntry(source.PMTex2).EntryClass,
                PMTex3 = source.PMTex3,
                PMChem1 = Chem.GetTableEntry(source.PMChem1).EntryClass,
                PMChem2 = source.PMChem2,
                PMChem3 = source.PMChem3,
                MDep1 = ModeOfDeposition.GetTableEntry(source.MDep1).EntryClass,
                MDep2 = source.MDep2,
                MDep3 = source.MDep3,
                Order2 = source.Order2,
                GGroup2 = source.GGroup2,
                SGroup2 = source.SGroup2,
                Order3 = SoilOrder.GetTableEntry(source.Order3).EntryClass,
                GGroup3 = SoilGreatGroup.GetTableEntry(source.GGroup3).EntryClass,
                SGroup3 = SGroup3.GetTableEntry(SoilGreatGroup.GetTableEntry(source.GGroup3).EntryClass, source.SGroup3).EntryClass
            };

            return soilSurveySoilName;
        }

        /// <summary>
        /// Builds the full formatted DTO first, so the zone lookup receives the entry classes of
        /// Order3 and SGroup3, not their raw codes. Every call repeats all the chart lookups in
        /// ToDtoFormatted, even though only two fields are used.
        /// </summary>
        public static string VRZone(this ISoilSurveySoilNameProperties source)
        {
            SoilSurveySoilNameDto soilSurveySoilName = source.ToDtoFormatted();

            // Only Order3 and SGroup3 feed the zone.
            string vrZone = SoilSurvey_VRZone_Manager.VRZoneFromSoilOrderAndSubGroup(soilSurveySoilName.Order3, soilSurveySoilName.SGroup3);
            return vrZone;
        }
    }
}
