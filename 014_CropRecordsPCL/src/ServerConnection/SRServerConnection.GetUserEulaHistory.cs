/*
 * Declares UserEulaHistoryResultDto, a result type with no members.
 */
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
    public class UserEulaHistoryResultDto
    {
        
    }
}
