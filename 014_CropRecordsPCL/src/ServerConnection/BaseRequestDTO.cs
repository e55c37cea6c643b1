/*
 * Base request that carries the SQL operation to perform as a public field.
 */
namespace CropRecordsPCL.ServerConnection;

public class BaseRequestDTO
{
    public CropRecordsPCL.Enums.SqlOperation Action;
}
