/*
 * Holds the device user, API base URL and client version that a server connection builds its URLs
 * from. The values are set only by a constructor; the parameterless one leaves ClientDeviceUser
 * null and both strings empty.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
	public class SRServerConnectionBase
	{
		public IClientDeviceUser ClientDeviceUser { get; }
		public string ClientDeviceVersion { get; } = "";
		public string ApiURL { get; } = "";

		public  SRServerConnectionBase(IClientDeviceUser clientDeviceUser, string apiUrl,
			string clientDeviceVersion)
		{
			this.ClientDeviceUser = clientDeviceUser;
			this.ApiURL = apiUrl;
			this.ClientDeviceVersion = clientDeviceVersion;
		}

		public SRServerConnectionBase()
		{
			
		}
	}
}
