/*
 * Holds one JD farm within an organization for data binding: setting JDFarmName or JDFarmID raises
 * a property-change notice, and Fields is a BindingList. RefreshFields asks the server for the
 * farm's fields using the company ID, the organization ID fixed at construction and the current
 * JDFarmID. It replaces the list only when the reply is non-null and free of errors. Each new
 * field gets the shared connection info, the organization ID and this farm as its parent.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
namespace CropRecordsPCL.JohnDeere
{
	/// <summary>
	/// From JohnDeere Operation Center
	/// </summary>
	public class MJD_Farm : ViewModelBase_Lite
	{
		private readonly JDConnectionInfo _connectionInfo;
		private readonly MELLAREXServerConnection _serverConnection;
		private readonly string _jdOrgId;

		private string _jdFarmName = "";
		public string JDFarmName
		{
			get => _jdFarmName;
			set
			{
				_jdFarmName = value;
				RaisePropertyChanged("JDFarmName");
			}
		}

		private string _jdFarmId = "";
		public string JDFarmID
		{
			get => _jdFarmId;
			set
			{
				_jdFarmId = value;
				RaisePropertyChanged("JDFarmID");
			}
		}

		public BindingList<MJD_Field> Fields { get; set; } = new BindingList<MJD_Field>();

		public MJD_Farm(JDConnectionInfo connectionInfo, string jdOrgID)
		{
			_connectionInfo = connectionInfo;
			_serverConnection = _connectionInfo.ServerConnection;
			_jdOrgId = jdOrgID;
		}

		public async Task<bool> RefreshFields()
		{
			GetJDFields2ResultDTO response = await GetJDFields2Request.GetJDFields2(_serverConnection, _connectionInfo.CompanyID, _jdOrgId, JDFarmID);

			if (response == null)
			{
				return false;
			}

			if (response.Errors)
			{
				return false;
			}

			Fields.Clear();

			foreach (ServerSync_JohnDeere_GetFields_Field_Result_V1 dto in response.Fields)
			{
				MJD_Field fld = new MJD_Field(_connectionInfo, _jdOrgId, this);

				fld.JDFieldID = dto.JDFieldID;
				fld.JDFieldName = dto.JDFieldName;
				Fields.Add(fld);
			}

			return true;
		}

	}

}
