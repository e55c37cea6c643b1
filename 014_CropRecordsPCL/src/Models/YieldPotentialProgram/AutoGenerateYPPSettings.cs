/*
 * Options that control automatic chart generation, plus an extension that adds the configured
 * suffix to a base file name.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram
{
   public class AutoGenerateYPPSettings
   {
      public bool DryRun { get; set; } = false;

      public bool OverwriteYPPCharts { get; set; } = false;
      public bool OverwriteFiles { get; set; } = false;

      public bool SaveYieldGrids { get; set; } = false;
      public bool SaveNutrientGrids { get; set; } = false;
      public string GridSavingSuffix { get; set; } = "";
   }

   public static class AutoGenerateYPPSettingsExtensions
   {
      /// <summary>
      /// Joins the name and the suffix with no separator. For example, "acresbyzonechart" with
      /// suffix "_v2" gives "acresbyzonechart_v2". A suffix that is null, empty or only whitespace
      /// returns the name unchanged.
      /// </summary>
      public static string AppendSavingSuffix(this AutoGenerateYPPSettings settings, string fileName)
      {
         if(string.IsNullOrWhiteSpace(settings.GridSavingSuffix))
         {
            return fileName;
         }

         return $"{fileName}{settings.GridSavingSuffix}";
      }
   }
}
