/*
 * Holds one chart row: a code, an optional category, a class label and a description; lookups
 * match on Code and, in the two-argument lookup, also on Category.
 */
namespace CropRecordsPCL.SoilSurvey
{
    public class SoilSurvey_Chart_Entry
    {
        public string Code = "";
        public string Category = "";
        public string EntryClass = "";
        public string Description = "";

        /// <summary>
        /// Leaves Category empty, which the category lookup matches only when given an empty
        /// category.
        /// </summary>
        public SoilSurvey_Chart_Entry(string code, string entryClass, string description)
        {
            Code = code;
            EntryClass = entryClass;
            Description = description;
        }

        public SoilSurvey_Chart_Entry(string code, string category, string entryClass, string description)
        {
            Code = code;
            Category = category;
            EntryClass = entryClass;
            Description = description;
        }
    }
}
