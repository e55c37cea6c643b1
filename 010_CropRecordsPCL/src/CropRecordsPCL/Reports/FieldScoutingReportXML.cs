/*
 * Defines the per-field record written into the field scouting report XML, along with small
 * heading and comment holder types. FieldReportField carries the scouting date, acreage,
 * neighbouring crops, map path, and lists of crops, weeds, diseases, insects, crop health and
 * notes. Its ShouldSerialize methods drop empty comment and rating lists, and drop the disease,
 * insect and crop health headings when their lists are empty. It also orders itself by field name
 * and then scouting date, so a list of records can be sorted with the default comparer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Helper;
using RenraTec.Reports;

// ##XML------------------------------------------------------------------------------------##
// ##XML When you change class, change the Resource file used.                             ##
// ##XML When you change class, ChangeHistory to track changes in all Reports              ##
// ##XML When you change class, ReplaceHistory to track XSL renames                        ##
// ##XML When you change class, RenameHistory to track XSL renames                         ##
// ##XML-----------------------------------------------------------------------------------##

namespace CropRecordsPCL.Reports
{
    [XmlType("ReportField")]
    public class FieldReportField : IComparable<FieldReportField>
    {
        [XmlElement(ElementName = "FieldName")]
        public string FieldName { get; set; } = "";
        [XmlElement(ElementName = "Acres")]
        public string Acres { get; set; } = "";
        [XmlElement(ElementName = "AcresGPS")]
        public string AcresGPS { get; set; } = "";
        [XmlElement(ElementName = "AcresUnitHeading")]
        public string AcresUnitHeading { get; set; } = "";
        [XmlElement(ElementName = "DateScouted")]

        public string DateScouted { get; set; } = "";
        /// <summary>
        /// Sort key for CompareTo, kept alongside the display string DateScouted.
        /// </summary>
        public DateTime DateScoutedDateTime;
        [XmlArray(ElementName = "FieldComments")]
        [XmlArrayItem("FieldComment")]
        public List<FieldComment> FieldComments { get; set; } = new List<FieldComment>();
        /// <summary>
        /// XmlSerializer calls this; with no comments, the FieldComments wrapper is left out rather
        /// than written empty.
        /// </summary>
        public bool ShouldSerializeFieldComments() { return FieldComments.Count > 0; }

        [XmlElement(ElementName = "WeedRating")]
        public string WeedRating { get; set; } = "";
        [XmlArray(ElementName = "FieldWeedRatings")]
        [XmlArrayItem("FieldWeedRating")]
        public List<FieldWeedRating> FieldWeedRatings { get; set; } = new List<FieldWeedRating>();
        /// <summary>
        /// Uses the same rule for weed ratings: an empty list leaves out the FieldWeedRatings
        /// element.
        /// </summary>
        public bool ShouldSerializeFieldWeedRatings() { return FieldWeedRatings.Count > 0; }


        [XmlElement(ElementName = "VolunteerRating")]
        public string VolunteerRating { get; set; } = "";
        [XmlArray(ElementName = "FieldVolunteerRatings")]
        [XmlArrayItem("FieldVolunteerRating")]
        public List<FieldVolunteerRating> FieldVolunteerRatings { get; set; } = new List<FieldVolunteerRating>();
        /// <summary>
        /// Uses the same rule for volunteer ratings: an empty list leaves out the
        /// FieldVolunteerRatings element.
        /// </summary>
        public bool ShouldSerializeFieldVolunteerRatings() { return FieldVolunteerRatings.Count > 0; }
        /// <summary>
        /// Each heading object starts with fixed label text and is written only when its matching
        /// list below is non-empty, through the ShouldSerialize methods that follow those lists.
        /// </summary>
        [XmlElement(ElementName = "DiseaseHeadings")]
        public DiseaseHeadings DiseaseHeadings { get; set; } = new DiseaseHeadings { DiseaseHeading = "Diseases" };
        [XmlElement(ElementName = "InsectHeadings")]
        public InsectHeadings InsectHeadings { get; set; } = new InsectHeadings { InsectHeading = "Insects" };
        [XmlElement(ElementName = "CropHealthHeadings")]
        public CropHealthHeadings CropHealthHeadings { get; set; } = new CropHealthHeadings { CropHealthHeading = "Crop Health" };

        [XmlElement(ElementName = "LandLocation")]
        public string LandLocation { get; set; } = "";
        [XmlElement(ElementName = "CropToNorth")]
        public string CropToNorth { get; set; } = "";
        [XmlElement(ElementName = "CropToEast")]
        public string CropToEast { get; set; } = "";
        [XmlElement(ElementName = "CropToWest")]
        public string CropToWest { get; set; } = "";
        [XmlElement(ElementName = "CropToSouth")]
        public string CropToSouth { get; set; } = "";
        [XmlElement(ElementName = "FieldMapPath")]
        public string FieldMapPath { get; set; } = "";


        [XmlArray(ElementName = "Crops"), XmlArrayItem(ElementName = "Crop")]
        public List<FieldScoutingReportCropStages> Crops { get; set; } = new List<FieldScoutingReportCropStages>();

        [XmlArray(ElementName = "Weeds"), XmlArrayItem(ElementName = "Weed")]
        public List<FieldScoutingReportWeedGroup> WeedGroups { get; set; } = new List<FieldScoutingReportWeedGroup>();

        [XmlArray(ElementName = "Diseases"), XmlArrayItem(ElementName = "Disease")]
        public List<FieldScoutingReportDisease> Diseases { get; set; } = new List<FieldScoutingReportDisease>();
        /// <summary>
        /// Ties the Diseases heading to the Diseases list count, so zero diseases removes the
        /// heading while the empty Diseases wrapper is still written.
        /// </summary>
        public bool ShouldSerializeDiseaseHeadings() { return Diseases.Count > 0; }

        [XmlArray(ElementName = "Insects"), XmlArrayItem(ElementName = "Insect")]
        public List<FieldScoutingReportInsect> Insects { get; set; } = new List<FieldScoutingReportInsect>();
        public bool ShouldSerializeInsectHeadings() { return Insects.Count > 0; }

        [XmlArray(ElementName = "Crop Health"), XmlArrayItem(ElementName = "Crop Health")]
        public List<FieldScoutingReportCropHealth> CropHealths { get; set; } = new List<FieldScoutingReportCropHealth>();
        public bool ShouldSerializeCropHealthHeadings() { return CropHealths.Count > 0; }


        [XmlArray(ElementName = "FieldScoutingReportNotes"), XmlArrayItem(ElementName = "FieldScoutingReportNote")]
        public List<FieldScoutingReportNote> FieldScoutingReportNotes { get; set; } = new List<FieldScoutingReportNote>();


        /// <summary>
        /// An explicit implementation, so it is reached through
        /// IComparable&lt;FieldReportField&gt;, as List&lt;T&gt;.Sort without arguments does.
        /// Records with the same field name compare by DateScoutedDateTime, earliest first;
        /// otherwise StringLogicalComparer.Compare orders them by name and the date is not
        /// considered.
        /// </summary>
        int IComparable<FieldReportField>.CompareTo(FieldReportField other)
        {
            if (FieldName == other.FieldName)
            {
                return DateScoutedDateTime.CompareTo(other.DateScoutedDateTime);
            }

            return StringLogicalComparer.Compare(FieldName, other.FieldName);
        }
    }

    public class CropHealthHeadings
    {
        ///<summary>
        ///Unchanging. Here to make sure the label wording for the heading is uniform.
        /// </summary>
        [XmlElement(ElementName = "CropHealthHeading")]
        public string CropHealthHeading { get; set; } = "";
    }

    /// <summary>
    /// Has no XmlElement attribute, so DiseaseHeading is written under its property name.
    /// </summary>
    public class DiseaseHeadings
    {
        public string DiseaseHeading { get; set; } = "";
    }

    /// <summary>
    /// Each instance becomes one FieldComment item, with CommentLine written under its property
    /// name.
    /// </summary>
    public class FieldComment
    {
        public string CommentLine { get; set; } = "";
    }

}
