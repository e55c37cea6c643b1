/*
 * Builds the schema for the fieldhistoryreportfields table, where each row ties a field ID to a
 * field history report ID and carries reportdatajson and reportdataversion text. The other two
 * methods add no SQL.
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
	public static class FieldHistoryReportField_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE fieldhistoryreportfields(fieldhistoryreportfieldid GUID NOT NULL,fieldhistoryreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,reportdatajson Text,reportdataversion Text,CONSTRAINT fieldhistoryreportfields_pkey PRIMARY KEY (fieldhistoryreportfieldid));");
		}
		public static void InitializeData(DBInfo dbinfo)
		{

		}
		public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
