/*
 * A predefined land form type made of an ID, a category and a description; the setters are
 * internal to this assembly.
 */
namespace CropRecordsClientDB
{
    public class LandFormType
    {
        public string Id { get; internal set; }
        public string Category { get; internal set; }
        public string Description { get; internal set; }

        public LandFormType(string id, string category, string description)
        {
            Id = id;
            Category = category;
            Description = description;
        }
    }
}
