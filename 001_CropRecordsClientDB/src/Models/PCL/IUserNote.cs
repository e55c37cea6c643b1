namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A user's note row.
    /// </summary>
    public interface IUserNote
    {
    }
}
