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
            ((dynamic)doc.FMISProfile).Grower = new System.Dynamic.ExpandoObject();
            // Sets the GrowerID
            SetAttribute(((dynamic)doc.FMISProfile).Grower, "@ID", "null");
            // A null grower still sets "#text", so the key exists with a null value.
            SetAttribute(((dynamic)doc.FMISProfile).Grower, "#text", grower);

            //Done like this becaues you can't set an Attribute on a property in a System.Dynamic.ExpandleObject
            ((dynamic)doc.FMISProfile).Farm = new System.Dynamic.ExpandoObject();
            // Sets the FarmID 
            SetAttribute(((dynamic)doc.FMISProfile).Farm, "@ID", "null");
            SetAttribute(((dynamic)doc.FMISProfile).Farm, "#text", farm);

            //Done like this becaues you can't set an Attribute on a property in a System.Dynamic.ExpandleObject
            ((dynamic)doc.FMISProfile).Field = new System.Dynamic.ExpandoObject();
            // Sets the FieldID
            SetAttribute(((dynamic)doc.FMISProfile).Field, "@ID", "null");
            SetAttribute(((dynamic)doc.FMISProfile).Field, "#text", field);

            // Returned as the untyped ExpandoObject.
            return doc;
        }

        
    }
}
