/*
 * Ten per-zone percentages for one landform category and identifier. The description is looked up
 * through LandFormType_Manager on every read of LandformIdentifierDescription and is an empty
 * string when that lookup returns null.
 */
namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_TenZoneLandformMod
    {
        public double[] Percentage { get; set; }
        public string Category { get; set; }
        public string LandformIdentifier { get; set; }

        public VR_TenZoneLandformMod()
        {
            Percentage = new double[10];
            Category = "";
            LandformIdentifier = "";
        }

        public string LandformIdentifierDescription
        {
            get
            {
                LandFormType landFormType = LandFormType_Manager.GetLandFormType(this.LandformIdentifier);
                if (landFormType != null)
                {
                    return landFormType.Description;
                }
                else
                {
                    return "";
                }
            }

        }
    }
}
