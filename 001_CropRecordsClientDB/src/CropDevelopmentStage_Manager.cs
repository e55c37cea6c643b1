/*
 * Reorders a stage within its crop by swapping its SortOrder with its neighbour in the list
 * returned by Crop_Manager.CropDevelopmentStages. Both changed stages are then saved, and each
 * Save records a revision. Each method returns true only when a swap happened.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL;
using System.Data.SQLite;
using NLog;

namespace CropRecordsClientDB
{
	public static class CropDevelopmentStage_Manager
	{

		public static bool MoveUp(this CropDevelopmentStage cropdevelopmentStage)
		{

			var foundCropDevelopmentStage = false;
			// Entries are matched by ID. The passed-in object receives the new order, not its
			// matching copy in the list.
			var CD = Crop_Manager.CropDevelopmentStages(cropdevelopmentStage.Crop);
			CropDevelopmentStage lastCropDevelopmentStage = null;
			foreach (var c in CD)
			{
				if (c.CropDevelopmentStageID == cropdevelopmentStage.CropDevelopmentStageID)
				{


					if (lastCropDevelopmentStage == null)
					{//this is already the first record...
						// The stage is first in the list, so nothing changes and the method
						// returns false.
						break;
					}

					var lastSortOrder = lastCropDevelopmentStage.SortOrder;
					var CurrentSortOrder = cropdevelopmentStage.SortOrder;

					//Make sure we assign something different than what we are changing so it doesn't just augment same
					if (lastSortOrder == CurrentSortOrder)
					{
						// Equal values would make the swap a no-op. For example, if both are 100,
						// this stage gets 100 and the previous stage gets 101.
						CurrentSortOrder = CurrentSortOrder = CurrentSortOrder + 1;
					}

					// For example, with a previous stage at 100 and this stage at 200, this stage
					// becomes 100 and the previous stage becomes 200.
					cropdevelopmentStage.SortOrder = lastSortOrder;
					lastCropDevelopmentStage.SortOrder = CurrentSortOrder;

					//Now save
					cropdevelopmentStage.Save();
					lastCropDevelopmentStage.Save();

					foundCropDevelopmentStage = true;
					break;
				}
				lastCropDevelopmentStage = c;
			}



			return foundCropDevelopmentStage;

		}


		public static bool MoveDown(this CropDevelopmentStage cropdevelopmentStage)
		{

			var foundCropDevelopmentStage = false;
			var CD = Crop_Manager.CropDevelopmentStages(cropdevelopmentStage.Crop);
			var foundCropDevelopmentStageInForLoop = false;
			foreach (var c in CD)
			{

				// The entry after the match is its neighbour. If the match is last, the loop ends
				// and the method returns false.
				if (foundCropDevelopmentStageInForLoop == true)
				{
					var lastSortOrder = c.SortOrder;
					var CurrentSortOrder = cropdevelopmentStage.SortOrder;

					//Make sure we assign something different than what we are changing so it doesn't just augment same
					if (lastSortOrder == CurrentSortOrder)
					{
						// For example, if both are 100, the next stage gets 100 and this stage
						// gets 101. With 100 and 200, they trade to 200 and 100.
						lastSortOrder = lastSortOrder = lastSortOrder + 1;
					}

					//Now save
					c.SortOrder = CurrentSortOrder;
					cropdevelopmentStage.SortOrder = lastSortOrder;
					c.Save();
					cropdevelopmentStage.Save();
					foundCropDevelopmentStage = true;
					break;
				}

				if (c.CropDevelopmentStageID == cropdevelopmentStage.CropDevelopmentStageID)
				{
					foundCropDevelopmentStageInForLoop = true;
				}
			}

			return foundCropDevelopmentStage;

		}



	}
}
