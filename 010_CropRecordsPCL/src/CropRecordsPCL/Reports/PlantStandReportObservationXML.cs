/*
 * Describes one page of a plant stand report in the form the XML serializer writes it, under the
 * type name ReportPage. A page has header and footer objects, area, crop and scouting details,
 * five zone images and readings, an average and a field map path. Notes arrive as a single string
 * through NotesString, which is not serialized. Its setter rebuilds the serialized Notes list line
 * by line.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
    [XmlType("ReportPage")]
    public class PlantStandReportObservationXML
    {
        private string _notesString;
        [XmlIgnore]
        public string NotesString
        {
            get => _notesString;
            set
            {
                _notesString = value;
                Notes.Clear();
                // "\r\n" is listed first so a Windows line break splits once rather than leaving
                // an extra empty line. StringSplitOptions.None keeps blank lines, so "a\n\nb"
                // yields three notes with an empty middle one. A null value leaves the list empty.
                string[] separators = { "\r\n", "\n", "\r" };

                if (NotesString != null)
                {
                    string[] notesLines = NotesString.Split(separators, StringSplitOptions.None);
                    for (int i = 0; i < notesLines.Length; i++)
                    {
                        Notes.Add(new PlantStandReportNote { NoteLine = notesLines[i] });
                    }
                }

            }
        }

        public PlantStandReportHeader ReportHeader { get; set; } = new PlantStandReportHeader(); //wrapper
        public PlantStandReportFooter ReportFooter { get; set; } = new PlantStandReportFooter(); //wrapper

        public List<PlantStandReportNote> Notes { get; set; } = new List<PlantStandReportNote>();

        public string AcresUnit { get; set; } = "";
        public string Acres { get; set; } = "";
        public string AcresGPS { get; set; } = "";

        public string DateScouted { get; set; } = "";
        public string LandLocation { get; set; } = "";
        public string Crop { get; set; } = "";

        public string Zone1MapPath { get; set; } = "";
        public string Zone2MapPath { get; set; } = "";
        public string Zone3MapPath { get; set; } = "";
        public string Zone4MapPath { get; set; } = "";
        public string Zone5MapPath { get; set; } = "";

        public string PlantStandUnit { get; set; } = "";
        public string PlantStandZone1 { get; set; } = "";
        public string PlantStandZone2 { get; set; } = "";
        public string PlantStandZone3 { get; set; } = "";
        public string PlantStandZone4 { get; set; } = "";
        public string PlantStandZone5 { get; set; } = "";
        public string PlantStandAvg { get; set; } = "";

        public string FieldMapPath { get; set; } = "";
    }
}
