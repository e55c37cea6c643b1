/*
 * Empty request payload for the login call, with no members.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class Login2RequestDTO
    {  
    }
}
