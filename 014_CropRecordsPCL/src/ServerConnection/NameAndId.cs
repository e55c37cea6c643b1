/*
 * Simple pairing of a Guid identifier with a display name, defaulting to empty.
 */
namespace CropRecordsPCL.ServerConnection;

public class NameAndId
{
    public Guid ID { get; set; }
    public string Name { get; set; } = string.Empty;
}
