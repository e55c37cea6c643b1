/*
 * Pairs a nutrient with a weight quantity, which defaults to pounds. Supports adding the quantity
 * of a nutrient with the same name and scaling the value in place.
 */
namespace CropRecordsPCL.Nutrients
{
    public class NutrientQuantity
    {
        public Nutrient Nutrient { get; set; }
        public Quantity Quantity { get; set; }

        private NutrientQuantity()
        {
        }

        public NutrientQuantity(Nutrient nutrient)
        {
            this.Nutrient = nutrient;
            this.Quantity = new Weight(new Lbs());
        }

        public NutrientQuantity(Nutrient nutrient, WeightUnit weightUnit)
        {
            this.Nutrient = nutrient;
            this.Quantity = new Weight(weightUnit);
        }

        public NutrientQuantity(Nutrient nutrient, WeightUnit weightUnit, double weight)
        {
            this.Nutrient = nutrient;
            this.Quantity = new Weight(weightUnit, weight);
        }

        /// <summary>
        /// Resolves the nutrient through the factory; an unknown abbreviation leaves Nutrient null.
        /// </summary>
        public NutrientQuantity(string nutrientAbbreviation, WeightUnit weightUnit, double weight)
        {
            this.Nutrient = NutrientFactory.GetNutrient(nutrientAbbreviation);
            this.Quantity = new Weight(weightUnit, weight);
        }

        /// <summary>
        /// A quantity whose nutrient name differs is ignored without error. A matching one replaces
        /// Quantity with the sum from Quantity.Add.
        /// </summary>
        public void Add(NutrientQuantity nutrientQuantity)
        {
            if (nutrientQuantity.Nutrient.NutrientName != this.Nutrient.NutrientName)
            {
                return;
            }

            this.Quantity = this.Quantity.Add(nutrientQuantity.Quantity);
        }

        /// <summary>
        /// Scales the value in place without changing the unit; for example, 20 multiplied by 1.5
        /// gives 30.
        /// </summary>
        public void MultiplyBy(double multiplier)
        {
            this.Quantity.Value = this.Quantity.Value * multiplier;
        }
    }
}
