/*
 * Declares checking, adding and removing login flags identified by string.
 */
namespace CropRecordsPCL.Models
{
   public interface ILoginFlagsRepository
   {
      bool FlagExists(string flag);
      void AddFlag(string flag);
      void RemoveFlag(string flag);
   }
}
