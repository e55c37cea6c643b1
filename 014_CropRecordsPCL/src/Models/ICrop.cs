/*
 * Adds Reload, Save and two Boolean-returning Delete overloads to the IObvaTraperties members.
 */
namespace CropRecordsPCL.Models
{
    public interface ICrop : IObvaTraperties
    {
        bool Delete();
        bool Delete(bool AddRevision);
        bool Reload();
        bool Save();
    }
}
