/*
 * Stores a controller configuration for serialization with Newtonsoft.Json: crop and goal text,
 * controller and file names, per-zone acres and yield goals, and a set of products. The
 * constructor gives every string an empty value and sizes the arrays: ten zones for acres and
 * yield goals, and five product slots.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VR_Contoller_Config 
    {
        [JsonProperty]
        public string Crop { get; set; }
        [JsonProperty]
        public string LastCrop { get; set; }
        [JsonProperty]
        public string YieldGoal { get; set; }
        [JsonProperty]
        public string ProteinGoal { get; set; }
        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public string MachineController { get; set; }

        [JsonProperty]
        public string PrescriptionFile { get; set; }

        [JsonProperty]
        public double[] ZoneAcres { get; set; }

        [JsonProperty]
        public int[] YieldGoals { get; set; }

        [JsonProperty]
        public VR_Controller_Config_Product[] Products { get; set; }

        public VR_Contoller_Config()
        {
            this.Crop = "";
            this.LastCrop = "";
            this.YieldGoal = "";
            this.ProteinGoal = "";
            this.Notes = "";

            this.MachineController = "";
            this.PrescriptionFile = "";

            this.ZoneAcres = new double[10];
            this.YieldGoals = new int[10];
            for (int x = 0; x > 10; x++)
            {
                this.ZoneAcres[x] = 0.0;
                this.YieldGoals[x] = 0;
            }
            
            // Each of the five slots gets its own product object, so Products[i] is not null right
            // after construction and each slot holds ten zero rates.
            this.Products = new VR_Controller_Config_Product[5];
            for (int x = 0; x < 5; x++)
            {
                this.Products[x] = new VR_Controller_Config_Product();
            }
        }
    }
}
