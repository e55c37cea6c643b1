/*
 * Gathers the base URLs of each deployment target as constants, which are compiled into each
 * caller, so changing one means rebuilding those callers.
 */
namespace JalmeDor.Core
{
	public static class DeploymentEnvironments
	{
		public const string UnitTesting = "https://unittesting";

		public const string Local = "https://localhost:44318";

		public const string Test7CropRecords = "https://test7.app-one.example";

		public const string Test7WelsaRex = "https://test7.app-two.example";

		public const string ProductionCropRecords = "https://new.app-one.example";

		public const string ProductionWelsaRex = "https://new.app-two.example";
	}
}
