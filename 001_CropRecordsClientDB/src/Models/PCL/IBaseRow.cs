namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A row of the local database.
    /// </summary>
    public interface IBaseRow
    {
        string TableName { get; }
    }
}
