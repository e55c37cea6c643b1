/*
 * Extension methods on ClientDeviceUser that repair sync state once. Fix1 and Fix2 reset the
 * syncerror flag on one table's rows in the revisions table, using the connection string in
 * ClientDeviceUser.dbinfo. Every other method saves one or two TableDataRequest records through
 * ClientDeviceUser.LoginDBInfo. Each of those records carries the device's ClientDeviceID, an
 * object type, QueueSeq "0" and Errors false.
 */
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public static class DatabaseFixes
	{
		/// <summary>
		/// Changes only revisions for variablerateprescriptions whose syncerror is 1. A second run
		/// finds no such rows and changes nothing.
		/// </summary>
		public static void Fix1(this ClientDeviceUser clientDeviceUser)
		{
			string cmdline = "UPDATE revisions SET syncerror=0 WHERE syncerror=1 and tablename=@tablename;";
			using(SQLiteConnection conn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
			{
				conn.Open();
				using(SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
				{
					cmd.Parameters.AddWithValue("@tablename", "variablerateprescriptions");
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Same reset as Fix1, applied to cropreportfields revisions.
		/// </summary>
		public static void Fix2(this ClientDeviceUser clientDeviceUser)
		{
			string cmdline = "UPDATE revisions SET syncerror=0 WHERE syncerror=1 and tablename=@tablename;";
			using(SQLiteConnection conn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
			{
				conn.Open();
				using(SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
				{
					cmd.Parameters.AddWithValue("@tablename", "cropreportfields");
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}
		}

		/// <summary>
		/// Saves a single request for the fieldoperationseedrate type. Unlike Fix1 and Fix2, it
		/// writes through LoginDBInfo rather than dbinfo.
		/// </summary>
		public static void Fix3(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "fieldoperationseedrate";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// Same pattern as Fix3, for fieldworkorderpriority.
		/// </summary>
		public static void Fix4_RequestFieldWorkOrderPriorities(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "fieldworkorderpriority";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		/// <summary>
		/// Same pattern, for companycrophealth.
		/// </summary>
		public static void Fix5_RequestCompanyCropHealths(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "companycrophealth";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		/// <summary>
		/// Same pattern, for cropplantingyield.
		/// </summary>
		public static void Fix6_RequestCropPlantingYields(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "cropplantingyield";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// Same pattern, for fieldvrdefaults.
		/// </summary>
		public static void Fix7_RequestFieldVRDefaults(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "fieldvrdefaults";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// Saves two requests, equipmentmanufacturers first and partcategories second. They are
		/// separate Save calls, so the first stays saved if the second throws.
		/// </summary>
		public static void Fix8_RequestEquipment1(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "equipmentmanufacturers";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();

			TableDataRequest tdr2 = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr2.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr2.ObjectType = "partcategories";
			tdr2.QueueSeq = "0";
			tdr2.Errors = false;
			tdr2.Save();
		}


		/// <summary>
		/// Saves two requests in order, farm and then field, following the same pattern as Fix8.
		/// </summary>
		public static void Fix9_FarmsAndFields(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "farm";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();

			TableDataRequest tdr2 = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr2.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr2.ObjectType = "field";
			tdr2.QueueSeq = "0";
			tdr2.Errors = false;
			tdr2.Save();
		}

		/// <summary>
		/// Single request for equipment.
		/// </summary>
		public static void Fix10_RequestEquipment(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "equipment";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// Single request for equipmentmaintenance.
		/// </summary>
		public static void Fix11_RequestEquipmentMaintenance(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "equipmentmaintenance";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// Single request for equipmentfuel.
		/// </summary>
		public static void Fix12_RequestEquipmentFuel(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "equipmentfuel";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}

		/// <summary>
		/// The four methods from here on each save one request, for crop, weed, herbicide and
		/// company.
		/// </summary>
		public static void Fix13_RequestCrops(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "crop";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		public static void Fix14_RequestWeeds(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "weed";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		public static void Fix15_RequestHerbicides(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "herbicide";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		public static void Fix16_RequestCompanies(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "company";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
		/// <summary>
		/// Single request for insecticidegroup.
		/// </summary>
		public static void Fix17_RequestInsecticideGroups(this ClientDeviceUser clientDeviceUser)
		{
			TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
			tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
			tdr.ObjectType = "insecticidegroup";
			tdr.QueueSeq = "0";
			tdr.Errors = false;
			tdr.Save();
		}
	}
}
