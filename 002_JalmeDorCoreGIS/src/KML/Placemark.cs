/*
 * Two value structs that carry a name and color with extra data: Placemark adds a text
 * description, and SoilDetails adds comment, soil and soil test lists. Both override Equals and
 * GetHashCode field by field, so instances with equal fields match as dictionary keys. Placemark
 * can also be deconstructed and converted to and from a three-item tuple.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;

namespace JalmeDor.Core.GIS.KML
{
    public struct Placemark
    {
        public string Name;
        public SKColor Color;
        public string Description;

        public Placemark( string name, SKColor color, string description )
        {
            this.Name = name;
            this.Color = color;
            this.Description = description;
        }

        /// <summary>
        /// Name, Color and Description are compared by value; null or an object of any other type
        /// gives false.
        /// </summary>
        public override bool Equals( object obj )
        {
            return obj is Placemark placemark &&
                   Name == placemark.Name && Color.Equals( placemark.Color ) &&
                   Description == placemark.Description;
        }

        /// <summary>
        /// Each field is mixed into a running value by multiply-and-add, and overflow wraps in the
        /// default unchecked context. A null string contributes 0, so equal placemarks always hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 428424231;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode( Name );
            hashCode = hashCode * -1521134295 + Color.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode( Description );
            return hashCode;
        }

        public void Deconstruct( out string name, out SKColor color, out string description )
        {
            name = Name;
            color = Color;
            description = Description;
        }

        /// <summary>
        /// With the reverse operator below, this lets a Placemark be written as a tuple such as
        /// ("Zone 1", color, "text") and read back as one without a cast.
        /// </summary>
        public static implicit operator (string name, SKColor color, string description)( Placemark value )
        {
            return (value.Name, value.Color, value.Description);
        }

        public static implicit operator Placemark( (string name, SKColor color, string description) value )
        {
            return new Placemark( value.name, value.color, value.description );
        }
    }
    public struct SoilDetails
    {
        public string Name;
        public SKColor Color;
        public List<string> Comments;
        public List<CropRecordsPCL.Models.SwatSoils.Soil> Soils;
        public List<ConsolidatedSoilTestResult> SoilTestResults;


        public SoilDetails( string name, SKColor color, List<string> comments, List<CropRecordsPCL.Models.SwatSoils.Soil> soils,
            List<ConsolidatedSoilTestResult> soilTestResults )
        {
            this.Name = name;
            this.Color = color;
            this.Comments = comments;
            this.Soils = soils;
            this.SoilTestResults = soilTestResults;
        }

        /// <summary>
        /// The list fields use the default comparer, and List&lt;T&gt; does not override Equals.
        /// Two SoilDetails therefore match only when they share the same list instances, not merely
        /// lists with equal contents.
        /// </summary>
        public override bool Equals( object obj )
        {
            return obj is SoilDetails details &&
                   Name == details.Name &&
                   Color.Equals( details.Color ) &&
                   EqualityComparer<List<string>>.Default.Equals( Comments, details.Comments ) &&
                   EqualityComparer<List<CropRecordsPCL.Models.SwatSoils.Soil>>.Default.Equals( Soils, details.Soils ) &&
                   EqualityComparer<List<ConsolidatedSoilTestResult>>.Default.Equals( SoilTestResults, details.SoilTestResults );
        }

        /// <summary>
        /// The lists are hashed by reference, matching Equals, so changing a list's contents leaves
        /// the hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 1044908159;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode( Name );
            hashCode = hashCode * -1521134295 + Color.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<List<string>>.Default.GetHashCode( Comments );
            hashCode = hashCode * -1521134295 + EqualityComparer<List<CropRecordsPCL.Models.SwatSoils.Soil>>.Default.GetHashCode( Soils );
            hashCode = hashCode * -1521134295 + EqualityComparer<List<ConsolidatedSoilTestResult>>.Default.GetHashCode( SoilTestResults );
            return hashCode;
        }
    }
}
