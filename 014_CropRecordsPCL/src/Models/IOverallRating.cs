/*
 * A selectable rating value with a sort order and an obsolete flag, plus bool-returning load, save
 * and delete calls.
 */
namespace CropRecordsPCL.Models
{
    public interface IOverallRating
    {
        bool Obsolete { get; set; }
        System.Guid OverallRatingID { get; set; }
        string Rating { get; set; }
        long SortOrder { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(System.Guid OverallRatingIDToLoad);
        System.Guid RowID();
        bool Save();
    }
}
