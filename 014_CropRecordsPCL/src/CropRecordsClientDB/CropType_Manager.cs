/*
 * Maps a free-text description to a crop name by matching keywords regardless of case, and returns
 * an empty string when no keyword is found.
 */
namespace CropRecordsClientDB
{
    public static class CropType_Manager
    {
        public static string GetCropType(string description)
        {
            // Lower-casing first lets "Spring WHEAT" match "wheat"; a null description throws
            // here.
            var desc = description.ToLower();
            var cropType = "";
            // The first matching keyword wins, so "canola after wheat" gives "Canola"; "lentil"
            // also matches "lentils", while "fall rye" needs the space and plain "rye" matches
            // nothing.
            if (desc.Contains("canola"))
            {
                cropType = "Canola";
            }
            else if (desc.Contains("barley"))
            {
                cropType = "Barley";
            }
            else if (desc.Contains("wheat"))
            {
                cropType = "Wheat";
            }
            else if (desc.Contains("oats"))
            {
                cropType = "Oats";
            }
            else if (desc.Contains("flax"))
            {
                cropType = "Flax";
            }
            else if (desc.Contains("peas"))
            {
                cropType = "Peas";
            }
            else if (desc.Contains("soybeans"))
            {
                cropType = "Soybeans";
            }
            else if (desc.Contains("canary"))
            {
                cropType = "Canary";
            }
            else if (desc.Contains("fall rye"))
            {
                cropType = "Fall Rye";
            }
            else if (desc.Contains("lentil"))
            {
                cropType = "Lentils";
            }
            else if (desc.Contains("mustard"))
            {
                cropType = "Mustard";
            }

            return cropType;
        }
    }
}
