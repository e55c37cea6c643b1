using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
	public class NormalGridSmoother
	{
		/// <summary>
		/// "None" returns the same grid instance; any other setting returns either a smoothed clone
		/// or, for an unknown name, the input grid with a warning added.
		/// </summary>
		public static Grid SmoothTheGrid(Grid grid, string selectedGridSmoothing, HydrologyMaps_Generator_Result retval)
		{
			if (selectedGridSmoothing == "None")
			{
				return grid;
			}

			//selectedSmoothXByX will determine how the map is smoothed. To determine the actual window size used, we multiply it
			// by the resolution (at this point in the code, the user has already chosen a resolution)
			double selectedSmoothXByX = 0;

			switch (selectedGridSmoothing)
			{
				case "Smooth 3x3 grid":
					selectedSmoothXByX = 1.5;
					break;
				case "Smooth 5x5 grid":
					selectedSmoothXByX = 2.5;
					break;
				case "Smooth 7x7 grid":
					selectedSmoothXByX = 3.5;
					break;
				case "Smooth 9x9 grid":
					selectedSmoothXByX = 4.5;
					break;
				default:
					retval.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Warning, "An invalid smoothing operation was chosen(" + selectedGridSmoothing + "). Sorry, I don't know what to smooth here, so I will continue, but won't smooth anything."));
					break;
			}

			if (selectedSmoothXByX != 0)
			{
				return GridSmoother.CloneAndSmoothXByX(grid, true, selectedSmoothXByX * grid.XResolution, selectedSmoothXByX * grid.YResolution);
			}

			return grid;
		}
	}
}
