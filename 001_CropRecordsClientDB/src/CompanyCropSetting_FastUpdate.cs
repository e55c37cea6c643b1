/*
 * Holds a plain-field copy of one company crop setting and writes it through a shared SQLite
 * command for batched updates. FastInsert2 builds the INSERT OR REPLACE statement and its eight
 * parameters only when ReuseCommand is false. Otherwise it rebinds values on the command already
 * held in the wrapper's Cmd1, so a batch must begin with a false call for this table before any
 * true calls follow. CompareTo orders rows by table name, so sorting a mixed list keeps rows of
 * the same table together.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class CompanyCropSetting_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
	public Guid CompanyCropSettingID = Guid.Empty;
	public Guid CompanyID = Guid.Empty;
	public Guid CropID = Guid.Empty;
	public string VRShortName = "";
	public string VRFertLimitGroup = "";
	public string VRPrescFileShortName = "";
	public bool Favorite = false;

	public Guid UniqueRowID
	{
		get { return CompanyCropSettingID; }
	}
	/// <summary>
	/// Read by CompareTo and passed to the paired revision by the V1 factory; the SQL text below
	/// names the table directly.
	/// </summary>
	private string _TableName = "companycropsettings";
	public string TableName
	{
		get { return _TableName; }
		set { _TableName = value; }
	}
	public bool Deleted = false;

	public CompanyCropSetting_FastUpdate() { }
	public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
	{
		CommandWrapperSQLite cmdWrap = (CommandWrapperSQLite)commandWrapper;
		SQLiteCommand cmd = cmdWrap.Cmd1;
		// Rebuilding disposes any previous command so that its text and parameters cannot carry
		// over into this statement.
		if (ReuseCommand == false)
		{
			if (cmdWrap.Cmd1 == null)
			{
				cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
			}
			else
			{
				cmdWrap.Cmd1.Dispose();
				cmdWrap.Cmd1 = cmdWrap.Connection.CreateCommand();
			}
			cmd = cmdWrap.Cmd1;
			//build parameters:
			cmd.Parameters.Clear();

			// INSERT OR REPLACE lets one statement write new rows and, when the id collides with a
			// unique key, overwrite the existing row, so a resent revision does not fail.
			string cmdText3 = "INSERT OR REPLACE INTO companycropsettings (companycropsettingid,deleted,companyid,cropid,vrshortname,vrfertlimitgroup,vrprescfileshortname,favorite) VALUES (@companycropsettingid,@deleted,@companyid,@cropid,@vrshortname,@vrfertlimitgroup,@vrprescfileshortname,@favorite);";
			cmd.CommandText = cmdText3;

			SQLiteParameter parm1 = cmd.CreateParameter();
			SQLiteParameter parm2 = cmd.CreateParameter();
			SQLiteParameter parm3 = cmd.CreateParameter();
			SQLiteParameter parm4 = cmd.CreateParameter();
			SQLiteParameter parm5 = cmd.CreateParameter();
			SQLiteParameter parm6 = cmd.CreateParameter();
			SQLiteParameter parm7 = cmd.CreateParameter();
			SQLiteParameter parm8 = cmd.CreateParameter();
			parm1.ParameterName = "@companycropsettingid";
			parm2.ParameterName = "@deleted";
			parm3.ParameterName = "@companyid";
			parm4.ParameterName = "@cropid";
			parm5.ParameterName = "@vrshortname";
			parm6.ParameterName = "@vrfertlimitgroup";
			parm7.ParameterName = "@vrprescfileshortname";
			parm8.ParameterName = "@favorite";

			cmd.Parameters.Add(parm1);
			cmd.Parameters.Add(parm2);
			cmd.Parameters.Add(parm3);
			cmd.Parameters.Add(parm4);
			cmd.Parameters.Add(parm5);
			cmd.Parameters.Add(parm6);
			cmd.Parameters.Add(parm7);
			cmd.Parameters.Add(parm8);
		}
		// Values are bound by position, so indexes 0 to 7 must stay in the order in which the
		// parameters were added above.
		cmd.Parameters[0].Value = CompanyCropSettingID;
		Int64 _l = Deleted == true ? 1 : 0;
		cmd.Parameters[1].Value = _l;
		cmd.Parameters[2].Value = CompanyID;
		cmd.Parameters[3].Value = CropID;
		cmd.Parameters[4].Value = VRShortName;
		cmd.Parameters[5].Value = VRFertLimitGroup;
		cmd.Parameters[6].Value = VRPrescFileShortName;
		// Booleans go in as 0/1 Int64, the form CompanyCropSetting.Load reads.
		Int64 l = Favorite == true ? 1 : 0;
		cmd.Parameters[7].Value = l;

		cmd.ExecuteNonQuery();

	}
	/// <summary>
	/// Uses logical string comparison, so equal table names compare as 0. baserow2 must not be
	/// null.
	/// </summary>
	public int CompareTo(IBaseRow_FastUpdate? baserow2)
	{
		return StringLogicalComparer.Compare(TableName, baserow2.TableName);
	}
}
