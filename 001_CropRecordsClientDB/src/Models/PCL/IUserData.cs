namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A user's data row.
    /// </summary>
    public interface IUserData
    {
    }
}
