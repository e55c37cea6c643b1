/*
 * Holds an area amount with its unit and converts it among acres, hectares, square feet and square
 * metres using fixed factors, returning a new Area instead of changing this one.
 */
namespace CropRecordsPCL
{
	public class Area
	{
		public double Value = 0;
		/// <summary>
		/// Defaults to the unknown unit, which ConvertTo cannot convert from or to.
		/// </summary>
		public AreaUOM UOM = new AreaUOMUnknown();

		public Area()
		{
		}

		public Area(AreaUOM areaUnitOfMeasure)
		{
			this.UOM = areaUnitOfMeasure;
		}

		public Area(double area, AreaUOM areaUnitOfMeasure)
		{
			this.Value = area;
			this.UOM = areaUnitOfMeasure;
		}

		public Area ConvertTo(AreaUOM newUOM)
		{
			var outputArea = new Area(newUOM);

			// Unit equality compares unit names, so two separate acre instances count as the same
			// unit and the value is copied unchanged.
			if (newUOM == UOM)
			{
				outputArea.Value = Value;
				outputArea.UOM = UOM;
				return outputArea;
			}

			if (UOM is AreaUOMAcre)
			{
				if (newUOM is AreaUOMHectare)
				{
					outputArea.Value = Value / 2.4710538146717;
				}
				else if (newUOM is AreaUOMft2)
				{
					outputArea.Value = Value * 43560;
				}
				else if (newUOM is AreaUOMM2)
				{
					outputArea.Value = Value * 4046.86;
				}
			}
			else if (UOM is AreaUOMHectare)
			{
				if (newUOM is AreaUOMAcre)
				{
					// For example 2 hectares become 2 × 2.4710538146717 ≈ 4.942 acres.
					outputArea.Value = Value * 2.4710538146717;
				}
				else if (newUOM is AreaUOMft2)
				{
					outputArea.Value = Value * 107639;
				}
				else if (newUOM is AreaUOMM2)
				{
					outputArea.Value = Value * 10000;
				}
			}
			else if (UOM is AreaUOMft2)
			{
				if (newUOM is AreaUOMAcre)
				{
					outputArea.Value = Value / 43560;
				}
				else if (newUOM is AreaUOMHectare)
				{
					outputArea.Value = Value / 107639;
				}
				else if (newUOM is AreaUOMM2)
				{
					outputArea.Value = Value * 0.092903;
				}
			}
			else if (UOM is AreaUOMM2)
			{
				if (newUOM is AreaUOMAcre)
				{
					outputArea.Value = Value / 4046.86;
				}
				else if (newUOM is AreaUOMHectare)
				{
					outputArea.Value = Value / 10000;
				}
				else if (newUOM is AreaUOMft2)
				{
					outputArea.Value = Value * 10.7639;
				}
			}

			// Pairs with no branch, such as any pair involving the unknown unit, return Value 0 in
			// the requested unit.
			return outputArea;
		}
	}
}
