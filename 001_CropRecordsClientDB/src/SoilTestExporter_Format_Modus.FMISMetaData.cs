using Newtonsoft.Json.Linq;
using System.Xml.Serialization;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {

        private static System.Dynamic.ExpandoObject GenerateElement_FMISMetaData(string? grower, string? farm, string? field)
        {
            // Declared dynamic so members can be added by name.
            dynamic doc = new System.Dynamic.ExpandoObject();
            doc.FMISProfile = new System.Dynamic.ExpandoObject();
            doc.FMISProfile.Grower = new System.Dynamic.ExpandoObject();
            // Sets the GrowerID
            SetAttribute(doc.FMISProfile.Grower, "@ID", "null");
            // A null grower still sets "#text", so the key exists with a null value.
            SetAttribute(doc.FMISProfile.Grower, "#text", grower);

            //Done like this becaues you can't set an Attribute on a property in a System.Dynamic.ExpandleObject
            doc.FMISProfile.Farm = new System.Dynamic.ExpandoObject();
            // Sets the FarmID 
            SetAttribute(doc.FMISProfile.Farm, "@ID", "null");
            SetAttribute(doc.FMISProfile.Farm, "#text", farm);

            //Done like this becaues you can't set an Attribute on a property in a System.Dynamic.ExpandleObject
            doc.FMISProfile.Field = new System.Dynamic.ExpandoObject();
            // Sets the FieldID
            SetAttribute(doc.FMISProfile.Field, "@ID", "null");
            SetAttribute(doc.FMISProfile.Field, "#text", field);

            // Returned as the untyped ExpandoObject.
            return doc;
        }

        
    }
}
