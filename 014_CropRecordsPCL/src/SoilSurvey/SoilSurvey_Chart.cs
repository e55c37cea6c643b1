/*
 * Defines the base for code-lookup charts of soil survey attributes, plus a holder that builds
 * each chart once on demand. A derived chart fills its name, description, links and entries in
 * Load, which the base constructor calls, so a chart is complete as soon as it is constructed.
 * Lookups scan the entry list in the order the entries were added and return the first match. When
 * nothing matches they return a made-up entry, so callers never receive null. SoilSurvey_Charts
 * exposes one cached instance per chart type through static properties.
 */
using CropRecordsPCL;
using CropRecordsPCL.SoilSurvey;
using System;
using System.Collections.Generic;
using System.Linq;
using RenraTec.SoilSurvey;

namespace CropRecordsPCL.SoilSurvey
{
    public abstract class SoilSurvey_Chart
    {
        public string ChartName { get; protected set; } = "";
        public string ChartDescription { get; protected set; } = "";
        public List<Tuple<string, string>> Links { get; set; } = new();	//	list of link name + url
        /// <summary>
        /// Filled by Load and exposed through Entries as the same list object, so a caller holding
        /// Entries can also add or remove rows.
        /// </summary>
        protected List<SoilSurvey_Chart_Entry> entries = new();
        public List<SoilSurvey_Chart_Entry> Entries { get { return entries; } }

        public SoilSurvey_Chart()
        {
            // Load dispatches into the derived class before that class's own constructor body
            // runs. This works because entries and Links are field initializers, which are set
            // before this body executes. A derived class that set its own fields in its
            // constructor would find them unset inside Load.
            Load();
        }

        protected abstract void Load();

        public SoilSurvey_Chart_Entry GetTableEntry(string code)
        {
            // Ignores Category and compares codes with ordinal, case-sensitive equality, so "w"
            // does not find "W". With no match, for example code "XX", the result is a new entry
            // with Code "XX", EntryClass "XX" and an empty Description.
            var entry = entries.FirstOrDefault(t => t.Code == code);
            if (entry == null)
                return new SoilSurvey_Chart_Entry(code, code, "");
            return entry;
        }

        public SoilSurvey_Chart_Entry GetTableEntry(string category, string code)
        {
            // The dash is answered before the search, so a chart's own "-" row is never returned
            // by this overload; callers always get class "N/A" with description "Not Applicable".
            if (code == "-")
                return new SoilSurvey_Chart_Entry("-", "N/A", "Not Applicable");
            // Both fields must match. Rows built with the three-argument constructor have an empty
            // Category, so they are found here only when an empty category is passed.
            var entry = entries.FirstOrDefault(t => t.Code == code && t.Category == category);
            if (entry == null)
                return new SoilSurvey_Chart_Entry(code, code, "");
            return entry;
        }
    }
    public class SoilSurvey_Charts
    {
        public SoilSurvey_Charts() { }

        static SoilSurvey_Chart componentNumber;
        /// <summary>
        /// Each property follows the same pattern: it creates the chart on the first read, keeps it
        /// in the static field and returns that same instance afterwards, so Load runs once per
        /// chart type.
        /// </summary>
        public static SoilSurvey_Chart ComponentNumber { get { if (componentNumber == null) componentNumber = new SoilSurvey_Chart_ComponentNumber(); return componentNumber; } }
        static SoilSurvey_Chart componentPercent;
        public static SoilSurvey_Chart ComponentPercent { get { if (componentPercent == null) componentPercent = new SoilSurvey_Chart_ComponentPercent(); return componentPercent; } }
        static SoilSurvey_Chart chem;
        public static SoilSurvey_Chart Chem { get { if (chem == null) chem = new SoilSurvey_Chart_Chem(); return chem; } }
        static SoilSurvey_Chart soilName;
        public static SoilSurvey_Chart SoilName { get { if (soilName == null) soilName = new SoilSurvey_Chart_SoilName(); return soilName; } }
        static SoilSurvey_Chart drainage;
        public static SoilSurvey_Chart Drainage { get { if (drainage == null) drainage = new SoilSurvey_Chart_Drainage(); return drainage; } }
        static SoilSurvey_Chart horizonMasterCode;
        public static SoilSurvey_Chart HorizonMasterCode { get { if (horizonMasterCode == null) horizonMasterCode = new SoilSurvey_Chart_HorizonMasterCode(); return horizonMasterCode; } }
        static SoilSurvey_Chart hznsuf;
        public static SoilSurvey_Chart HznSuf { get { if (hznsuf == null) hznsuf = new SoilSurvey_Chart_HznSuf(); return hznsuf; } }
        static SoilSurvey_Chart modeOfDeposition;
        public static SoilSurvey_Chart ModeOfDeposition { get { if (modeOfDeposition == null) modeOfDeposition = new SoilSurvey_Chart_ModeOfDeposition(); return modeOfDeposition; } }
        static SoilSurvey_Chart pmTexture;
        public static SoilSurvey_Chart PMTexture { get { if (pmTexture == null) pmTexture = new SoilSurvey_Chart_PMTexture(); return pmTexture; } }
        static SoilSurvey_Chart rootRestriction;
        public static SoilSurvey_Chart RootRestriction { get { if (rootRestriction == null) rootRestriction = new SoilSurvey_Chart_RootRestriction(); return rootRestriction; } }
        static SoilSurvey_Chart rootRestrictionType;
        public static SoilSurvey_Chart RootRestrictionType { get { if (rootRestrictionType == null) rootRestrictionType = new SoilSurvey_Chart_RootRestrictionType(); return rootRestrictionType; } }
        static SoilSurvey_Chart soilGreatGroup;
        public static SoilSurvey_Chart SoilGreatGroup { get { if (soilGreatGroup == null) soilGreatGroup = new SoilSurvey_Chart_SoilGreatGroup(); return soilGreatGroup; } }
        static SoilSurvey_Chart sGroup3;
        public static SoilSurvey_Chart SGroup3 { get { if (sGroup3 == null) sGroup3 = new SoilSurvey_Chart_SGroup3(); return sGroup3; } }
        static SoilSurvey_Chart soilOrder;
        public static SoilSurvey_Chart SoilOrder { get { if (soilOrder == null) soilOrder = new SoilSurvey_Chart_SoilOrder(); return soilOrder; } }
        static SoilSurvey_Chart slope;
        public static SoilSurvey_Chart Slope { get { if (slope == null) slope = new SoilSurvey_Chart_Slope(); return slope; } }
        static SoilSurvey_Chart stone;
        public static SoilSurvey_Chart Stone { get { if (stone == null) stone = new SoilSurvey_Chart_Stone(); return stone; } }
        static SoilSurvey_Chart waterTable;
        public static SoilSurvey_Chart WaterTable { get { if (waterTable == null) waterTable = new SoilSurvey_Chart_WaterTable(); return waterTable; } }
    }
}
