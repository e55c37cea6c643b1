/*
 * Holds one fertilizer row as plain fields and writes it with an INSERT OR REPLACE through a
 * shared SQLite command. FastInsert2 either builds that command and its 24 parameters from scratch
 * or, when told to reuse it, only rebinds values by position, so consecutive rows can share one
 * prepared statement. CompareTo orders rows by table name, which places rows of the same table
 * next to each other when a list is sorted. Unlike Fertilizer.SaveObject, it takes no
 * DatabaseLocker lock, records no revision and raises no change event.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
	public class Fertilizer_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
		/// <summary>
		/// Fields mirror Fertilizer's properties column for column. Deleted is written as-is, so a
		/// fast update can carry a soft delete.
		/// </summary>
		public Guid FertilizerID = Guid.Empty;
		public string FertilizerName = "";
		public string Description = "";
		public double GallonsUSPerTonne;
		public bool Obsolete;
		public bool Liquid;
		public bool Deleted;
		public int N;
		public int P;
		public int K;
		public int S;
		public double Cu;
		public double B;
		public double Zn;
		public double Mn;
		public double Fe;
		public double Mg;
		public double Ca;
		public string ColDescLine1 = "";
		public string ColDescLine2 = "";
		public string DefaultUnits = "";
		public string DefaultUnitsMetric = "";
		public string VRShortName = "";
		public string Packaging = "";
		public string TableName { get; set; } = "fertilizers";
		/// <summary>
		/// Row identity for fast-update callers; the same value as FertilizerID.
		/// </summary>
		public Guid UniqueRowID { get { return FertilizerID; } }

		/// <summary>
		/// Precondition: commandWrapper must be a CommandWrapperSQLite (the cast throws otherwise)
		/// whose Connection is open when the command executes. Passing ReuseCommand = true assumes
		/// Cmd1 was last built by this method, since values are bound by index only. A null Cmd1 or
		/// one built for another table would throw or bind the wrong columns.
		/// </summary>
		public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
		{
			CommandWrapperSQLite sqlite_commandWrapper = (CommandWrapperSQLite)commandWrapper;
			SQLiteCommand Cmd = sqlite_commandWrapper.Cmd1;
			if (!ReuseCommand)
			{
				if (sqlite_commandWrapper.Cmd1 == null)
				{
					sqlite_commandWrapper.Cmd1 = sqlite_commandWrapper.Connection.CreateCommand();
				}
				else
				{
					// An earlier command is disposed before being replaced, so each rebuild starts
					// from a fresh statement.
					sqlite_commandWrapper.Cmd1.Dispose();
					sqlite_commandWrapper.Cmd1 = sqlite_commandWrapper.Connection.CreateCommand();
				}
				Cmd = sqlite_commandWrapper.Cmd1;
				Cmd.Parameters.Clear();
				// INSERT OR REPLACE lets the same path both add and overwrite a row; a row
				// conflicting on a unique key is replaced rather than raising an error.
				string Query = $"INSERT OR REPLACE INTO fertilizers (fertilizerid,fertilizer,description,gallonsuspertonne,n,p,k,s,cu,b,zn,mn,fe,mg,ca,obsolete,liquid,coldescline1,coldescline2,defaultunits,defaultunitsmetric,vrshortname,packaging,deleted) VALUES (@fertilizerid,@fertilizer,@description,@gallonsuspertonne,@n,@p,@k,@s,@cu,@b,@zn,@mn,@fe,@mg,@ca,@obsolete,@liquid,@coldescline1,@coldescline2,@defaultunits,@defaultunitsmetric,@vrshortname,@packaging,@deleted);";
				Cmd.CommandText = Query;

				SQLiteParameter param1 = Cmd.CreateParameter();
				SQLiteParameter param2 = Cmd.CreateParameter();
				SQLiteParameter param3 = Cmd.CreateParameter();
				SQLiteParameter param4 = Cmd.CreateParameter();
				SQLiteParameter param5 = Cmd.CreateParameter();
				SQLiteParameter param6 = Cmd.CreateParameter();
				SQLiteParameter param7 = Cmd.CreateParameter();
				SQLiteParameter param8 = Cmd.CreateParameter();
				SQLiteParameter param9 = Cmd.CreateParameter();
				SQLiteParameter param10 = Cmd.CreateParameter();
				SQLiteParameter param11 = Cmd.CreateParameter();
				SQLiteParameter param12 = Cmd.CreateParameter();
				SQLiteParameter param13 = Cmd.CreateParameter();
				SQLiteParameter param14 = Cmd.CreateParameter();
				SQLiteParameter param15 = Cmd.CreateParameter();
				SQLiteParameter param16 = Cmd.CreateParameter();
				SQLiteParameter param17 = Cmd.CreateParameter();
				SQLiteParameter param18 = Cmd.CreateParameter();
				SQLiteParameter param19 = Cmd.CreateParameter();
				SQLiteParameter param20 = Cmd.CreateParameter();
				SQLiteParameter param21 = Cmd.CreateParameter();
				SQLiteParameter param22 = Cmd.CreateParameter();
				SQLiteParameter param23 = Cmd.CreateParameter();
				SQLiteParameter param24 = Cmd.CreateParameter();
				// Parameter order here fixes the indices used below: index 0 is @fertilizer, 14 is
				// @fertilizerid and 23 is @deleted. Adding or reordering a parameter means
				// changing both lists together.
				param1.ParameterName = "@fertilizer";
				param2.ParameterName = "@description";
				param3.ParameterName = "@gallonsuspertonne";
				param4.ParameterName = "@n";
				param5.ParameterName = "@p";
				param6.ParameterName = "@k";
				param7.ParameterName = "@s";
				param8.ParameterName = "@cu";
				param9.ParameterName = "@b";
				param10.ParameterName = "@zn";
				param11.ParameterName = "@mn";
				param12.ParameterName = "@fe";
				param13.ParameterName = "@mg";
				param14.ParameterName = "@ca";
				param15.ParameterName = "@fertilizerid";
				param16.ParameterName = "@obsolete";
				param17.ParameterName = "@liquid";
				param18.ParameterName = "@coldescline1";
				param19.ParameterName = "@coldescline2";
				param20.ParameterName = "@defaultunits";
				param21.ParameterName = "@defaultunitsmetric";
				param22.ParameterName = "@vrshortname";
				param23.ParameterName = "@packaging";
				param24.ParameterName = "@deleted";
				Cmd.Parameters.Add(param1);
				Cmd.Parameters.Add(param2);
				Cmd.Parameters.Add(param3);
				Cmd.Parameters.Add(param4);
				Cmd.Parameters.Add(param5);
				Cmd.Parameters.Add(param6);
				Cmd.Parameters.Add(param7);
				Cmd.Parameters.Add(param8);
				Cmd.Parameters.Add(param9);
				Cmd.Parameters.Add(param10);
				Cmd.Parameters.Add(param11);
				Cmd.Parameters.Add(param12);
				Cmd.Parameters.Add(param13);
				Cmd.Parameters.Add(param14);
				Cmd.Parameters.Add(param15);
				Cmd.Parameters.Add(param16);
				Cmd.Parameters.Add(param17);
				Cmd.Parameters.Add(param18);
				Cmd.Parameters.Add(param19);
				Cmd.Parameters.Add(param20);
				Cmd.Parameters.Add(param21);
				Cmd.Parameters.Add(param22);
				Cmd.Parameters.Add(param23);
				Cmd.Parameters.Add(param24);
			}
			// Runs on every call; only the values change between rows when the command is reused.
			Cmd.Parameters[0].Value = FertilizerName;
			Cmd.Parameters[1].Value = Description;
			Cmd.Parameters[2].Value = GallonsUSPerTonne;
			Cmd.Parameters[3].Value = N;
			Cmd.Parameters[4].Value = P;
			Cmd.Parameters[5].Value = K;
			Cmd.Parameters[6].Value = S;
			Cmd.Parameters[7].Value = Cu;
			Cmd.Parameters[8].Value = B;
			Cmd.Parameters[9].Value = Zn;
			Cmd.Parameters[10].Value = Mn;
			Cmd.Parameters[11].Value = Fe;
			Cmd.Parameters[12].Value = Mg;
			Cmd.Parameters[13].Value = Ca;
			Cmd.Parameters[14].Value = FertilizerID;
			// Flags are bound as 1/0 longs, matching what Fertilizer.Load reads.
			long lObsolete = Obsolete ? 1 : 0;
			Cmd.Parameters[15].Value = lObsolete;
			long lLiquid = Liquid ? 1 : 0;
			Cmd.Parameters[16].Value = lLiquid;
			Cmd.Parameters[17].Value = ColDescLine1;
			Cmd.Parameters[18].Value = ColDescLine2;
			Cmd.Parameters[19].Value = DefaultUnits;
			Cmd.Parameters[20].Value = DefaultUnitsMetric;
			Cmd.Parameters[21].Value = VRShortName;
			Cmd.Parameters[22].Value = Packaging;
			long lDeleted = Deleted ? 1 : 0;
			Cmd.Parameters[23].Value = lDeleted;
			Cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Ordering depends only on TableName, so row contents never affect the sort.
		/// </summary>
		public int CompareTo(IBaseRow_FastUpdate baserow2)
		{
			return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
		}
	}
}
