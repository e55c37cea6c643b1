/*
 * Supplies the map3ds table schema along with two upgrade steps that bring a table lacking the
 * later columns up to that schema. CreateTable declares six numbered sets of file reference,
 * caption, map type and two legend file reference columns. Update1 adds set four, direction and
 * the first legend columns for sets one to four, and Update2 adds the b legend columns and sets
 * five and six. Each step appends its ALTER statements first and then one UPDATE that fills the
 * new columns on every existing row.
 */
using System.Collections.Generic;
using CropRecordsCore;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http;
using System.Text.Json;

namespace CropRecordsClientDB.Models
{
	public static class Map3D_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// Every GUID column is NOT NULL with no default, so an INSERT must give each file
			// reference and legend column a value.
			ChangesToMake.Add("CREATE TABLE map3ds(map3did GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid1 GUID NOT NULL,filereferenceid2 GUID NOT NULL,filereferenceid3 GUID NOT NULL,filereferenceid4 GUID NOT NULL,filereferenceid5 GUID NOT NULL,filereferenceid6 GUID NOT NULL,cropplantingid GUID NOT NULL,notes text,mapcaption1 text,mapcaption2 text,mapcaption3 text,mapcaption4 text,mapcaption5 text,mapcaption6 text,maptype1 text,maptype2 text,maptype3 text,maptype4 text,maptype5 text,maptype6 text,datecreatedticks INTEGER DEFAULT 0,complete INTEGER DEFAULT 0,direction INTEGER DEFAULT 0,legendfilereferenceid1 GUID NOT NULL,legendfilereferenceid2 GUID NOT NULL,legendfilereferenceid3 GUID NOT NULL,legendfilereferenceid4 GUID NOT NULL,legendfilereferenceid5 GUID NOT NULL,legendfilereferenceid6 GUID NOT NULL,legendfilereferenceidb1 GUID NOT NULL,legendfilereferenceidb2 GUID NOT NULL,legendfilereferenceidb3 GUID NOT NULL,legendfilereferenceidb4 GUID NOT NULL,legendfilereferenceidb5 GUID NOT NULL,legendfilereferenceidb6 GUID NOT NULL,CONSTRAINT map3d_pkey PRIMARY KEY (map3did));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		/// <summary>
		/// Precondition: the table has none of the columns added here. CreateTable already declares
		/// them all, and ADD COLUMN fails for a name the table already has, so this step applies
		/// only to a table built without them.
		/// </summary>
		public static void Update1(List<string> ChangesToMake)
		{
			// Direction is added as a plain integer with no DEFAULT, so the UPDATE at the end is
			// what gives existing rows their 0.
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN direction integer");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid1 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid2 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid3 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid4 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN filereferenceid4 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN mapcaption4 text");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN maptype4 text");
			// Because none of the added columns has a default, rows that existed before the ALTERs
			// would otherwise hold NULL. This UPDATE sets direction to 0, captions and types to
			// empty strings, and each new GUID column to one fixed GUID.
			ChangesToMake.Add("UPDATE map3ds SET direction=0,legendfilereferenceid1='00000000-0000-0000-0000-000000000000',legendfilereferenceid2='00000000-0000-0000-0000-000000000000',legendfilereferenceid3='00000000-0000-0000-0000-000000000000',legendfilereferenceid4='00000000-0000-0000-0000-000000000000',filereferenceid4='00000000-0000-0000-0000-000000000000',mapcaption4='',maptype4=''");
		}
		/// <summary>
		/// Carries the same precondition as Update1. It adds the b legend columns for sets one to
		/// four and every column of sets five and six.
		/// </summary>
		public static void Update2(List<string> ChangesToMake)
		{
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb1 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb2 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb3 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb4 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN filereferenceid5 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN mapcaption5 text");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN maptype5 text");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid5 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb5 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN filereferenceid6 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN mapcaption6 text");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN maptype6 text");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceid6 GUID");
			ChangesToMake.Add("ALTER TABLE map3ds ADD COLUMN legendfilereferenceidb6 GUID");
			// Fills all fourteen new columns on existing rows in the same way as the UPDATE in
			// Update1.
			ChangesToMake.Add("UPDATE map3ds SET legendfilereferenceidb1='00000000-0000-0000-0000-000000000000',legendfilereferenceidb2='00000000-0000-0000-0000-000000000000',legendfilereferenceidb3='00000000-0000-0000-0000-000000000000',legendfilereferenceidb4='00000000-0000-0000-0000-000000000000',filereferenceid5='00000000-0000-0000-0000-000000000000',mapcaption5='',maptype5='',legendfilereferenceid5='00000000-0000-0000-0000-000000000000',legendfilereferenceidb5='00000000-0000-0000-0000-000000000000',filereferenceid6='00000000-0000-0000-0000-000000000000',mapcaption6='',maptype6='',legendfilereferenceid6='00000000-0000-0000-0000-000000000000',legendfilereferenceidb6='00000000-0000-0000-0000-000000000000'");
		}
	}
}
