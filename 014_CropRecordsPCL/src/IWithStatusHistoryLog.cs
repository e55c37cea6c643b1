
namespace CropRecordsPCL;

//Stuff for interfaces to needed properties that are not created by the row class generator. e.g. properties that no longer have a database field, like type which is set by a definition, 
public interface IWithStatusHistoryLog
{
    /// <summary>
    /// Properties that the row class generator does not create are declared by hand here.
    /// </summary>
    StatusHistoryLog StatusHistoryLog { get; }
}
