/*
 * Defines a fixed set of five season instances used in place of an enum, each printing its name
 * through ToString. The constructor is private and equality is not overridden, so seasons compare
 * by reference against the static fields. TryParse accepts the four season names in any case,
 * while FromApplicationPeriod matches exact text and recognizes only Spring and Fall.
 */
namespace CropRecordsPCL.Models
{
    public sealed class Season
    {
        public static readonly Season Unspecified = new Season("Unspecified");
        public static readonly Season Spring = new Season("Spring");
        public static readonly Season Summer = new Season("Summer");
        public static readonly Season Fall = new Season("Fall");
        public static readonly Season Winter = new Season("Winter");

        private readonly string name;
        public static bool TryParse(string seasonDescription, out Season season)
        {
            season = Unspecified;
            // A null description throws NullReferenceException; "unspecified" or unknown text
            // leaves Unspecified and returns false.
            switch (seasonDescription.ToLowerInvariant())
            {
                case "spring": 
                    season = Spring; 
                    break;
                case "summer": 
                    season = Summer;
                    break;
                case "fall":
                    season = Fall;
                    break;
                case "winter":
                    season = Winter;
                    break;
            }
            return season != Unspecified;
        }
        
        private Season(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }

        public static Season FromApplicationPeriod(string applicationPeriod)
        {
            switch (applicationPeriod)
            {
                case "Spring": return Spring;
                case "Fall": return Fall;
                // Summer, Winter, lowercase text and null all give Unspecified.
                default: return Unspecified;
            }
        }

    }
}
