/*
 * Writes JSON like JsonTextWriter but drops one leading '@' or '#' from each property name, so
 * "@id" becomes "id" and "#text" becomes "text".
 */
using System;
using Newtonsoft.Json;
using System.IO;

namespace CropRecordsClientDB
{
    public class CustomJsonWriter : JsonTextWriter
    {
        public CustomJsonWriter(TextWriter writer) : base(writer) { }

        public override void WritePropertyName(string name)
        {
            if (name.StartsWith("@") || name.StartsWith("#"))
            {
                base.WritePropertyName(name.Substring(1));
            }
            else
            {
                base.WritePropertyName(name);
            }
        }
    }
}
