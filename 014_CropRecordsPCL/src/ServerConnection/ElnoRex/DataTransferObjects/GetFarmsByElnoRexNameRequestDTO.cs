/*
 * Request carrying a list of names to look farms up by.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class GetFarmsByElnoRexNameRequestDTO : BaseRequestDTO
    {
        public List<string> ElnoRexNames;
    }
}
