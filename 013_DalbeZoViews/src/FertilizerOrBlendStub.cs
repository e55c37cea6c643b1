/*
 * Holds a product with its rate and total required, all as plain strings.
 */
namespace DalbeZo.Views
{
    public class FertilizerOrBlendStub
    {
        public string Product { get; set; }

        public string Rate { get; set; }

        public string TotalRequired { get; set; }

        public FertilizerOrBlendStub()
        {
        }
    }
}
