/*
 * Gathers the file names changed and the error messages from an automatic generation run, and the
 * + operator merges two such results into a new one.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
   public class AutoGenerateYPPResult
   {
      public List<string> FilesChanged { get; set; } = new List<string>();
      public List<string> Errors { get; set; } = new List<string>();

      /// <summary>
      /// Builds a new result and copies a's entries before b's, leaving both inputs unchanged. A
      /// null operand counts as empty, so null + x holds only x's entries.
      /// </summary>
      public static AutoGenerateYPPResult operator +(AutoGenerateYPPResult a, AutoGenerateYPPResult b)
      {
         var result = new AutoGenerateYPPResult();
         if(a != null)
         {
            result.FilesChanged.AddRange(a.FilesChanged);
            result.Errors.AddRange(a.Errors);
         }
         if(b != null)
         {
            result.FilesChanged.AddRange(b.FilesChanged);
            result.Errors.AddRange(b.Errors);
         }

         return result;
      }
   }
}
