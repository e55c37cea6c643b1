/*
 * A named plant group whose Delete and Load return bool while Save returns void, so callers get no
 * success flag from saving.
 */
namespace CropRecordsPCL.Models
{
    public interface IPlantGroup
    {
        System.Guid PlantGroupID { get; set; }
        string PlantGroupName { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(System.Guid PlantGroupIDToLoad);
        System.Guid RowID();
        void Save();
    }
}
