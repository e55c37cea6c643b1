namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A database command holder handed to the fast-update rows; each row casts it to the
    /// SQLite form it needs (CommandWrapperSQLite or CommandWrapper3SQLite).
    /// </summary>
    public interface ICommandWrapper
    {
    }
}
