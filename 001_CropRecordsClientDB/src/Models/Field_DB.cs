/*
 * Holds two parts: a helper registered with SRDISingleton that prefixes a field's file-sync
 * directory name with "z", and the SQL schema steps for the fields table. The helper changes the
 * Field object in place and persists it through the injected IFieldRepository. Field_DB only
 * appends statements to a caller-supplied list, and its updates must run in order, because
 * Update3a through Update3d rebuild the table around a primary key and each step depends on the
 * one before. ReDownloadData queues a TableDataRequest for the "field" type with queue sequence
 * "0".
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Models;

[SRDISingleton]
public class FieldFileSyncDirectoryNameManager
{
    #region Variables
    IFieldRepository repoField;
    #endregion

    #region Constructors
    public FieldFileSyncDirectoryNameManager(IFieldRepository fieldRepository)
    {
        repoField = fieldRepository;
    }
    #endregion

    /// <summary>
    /// Adds the "z" prefix at most once: "North" becomes "zNorth", while "zNorth" and "" are left
    /// alone. The test is case-sensitive, so "Zone" becomes "zZone", and a null name fails at
    /// StartsWith with a NullReferenceException.
    /// </summary>
    public void UpdateFileSyncDirectoryNameBeforeDeletingField(Field field)
    {
        if (field.FileSyncDirectoryName == "")
        {
            return;
        }
        if (field.FileSyncDirectoryName.StartsWith("z"))
        {
            return;
        }

        field.FileSyncDirectoryName = "z" + field.FileSyncDirectoryName;
        // Save runs only when the name changed, so repeated calls on the same field write once.
        repoField.Save(field);
    }


}

public static class Field_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // This statement already holds every column that Update1 through Update6 add, in the same
        // order, so a table made here needs none of those updates.
        ChangesToMake.Add("CREATE TABLE fields(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldname TEXT COLLATE NOCASE,landlocation TEXT COLLATE NOCASE,acresnominal INTEGER DEFAULT 0,acresgps REAL DEFAULT 0.0,filesyncdirectoryname TEXT COLLATE NOCASE,vrwarnings TEXT COLLATE NOCASE,testfield INTEGER DEFAULT 0,landforms TEXT,soilsurveypolygonid INTEGER DEFAULT 0,acresunit TEXT DEFAULT '',shortfieldname TEXT DEFAULT '',latitude REAL DEFAULT 0.0,longitude REAL DEFAULT 0.0,CONSTRAINT fields_pkey PRIMARY KEY (fieldid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {
    }

    public static void Update1(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE fields ADD COLUMN landforms text");
        // ADD COLUMN without a DEFAULT leaves existing rows NULL, and this UPDATE replaces that
        // with an empty string.
        ChangesToMake.Add("UPDATE fields SET landforms=''");
    }

    public static void Update2(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE fields ADD COLUMN soilsurveypolygonid integer");
        // Existing rows get 0 here; until Update3c recreates the table with DEFAULT 0, inserts
        // that omit the column store NULL.
        ChangesToMake.Add("UPDATE fields SET soilsurveypolygonid=0");
    }
    /// <summary>
    /// Copies every row into fields_new, which has no primary key constraint, so the copy succeeds
    /// even when fieldid repeats. Update3b must not run before this, since it drops the source
    /// table.
    /// </summary>
    public static void Update3a(List<string> ChangesToMake)
    {
        ChangesToMake.Add("CREATE TABLE fields_new(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldname TEXT COLLATE NOCASE,landlocation TEXT COLLATE NOCASE,acresnominal INTEGER DEFAULT 0,acresgps REAL DEFAULT 0.0,filesyncdirectoryname TEXT COLLATE NOCASE,vrwarnings TEXT COLLATE NOCASE,testfield INTEGER DEFAULT 0,landforms TEXT,soilsurveypolygonid INTEGER DEFAULT 0);");
        ChangesToMake.Add("INSERT INTO fields_new SELECT fieldid,deleted,fieldname,landlocation,acresnominal,acresgps,filesyncdirectoryname,vrwarnings,testfield,landforms,soilsurveypolygonid FROM fields;");
    }
    public static void Update3b(List<string> ChangesToMake)
    {
        // From here until Update3c finishes, the rows exist only in fields_new.
        ChangesToMake.Add("DROP TABLE IF EXISTS fields;");
    }
    public static void Update3c(List<string> ChangesToMake)
    {
        ChangesToMake.Add("CREATE TABLE fields(fieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldname TEXT COLLATE NOCASE,landlocation TEXT COLLATE NOCASE,acresnominal INTEGER DEFAULT 0,acresgps REAL DEFAULT 0.0,filesyncdirectoryname TEXT COLLATE NOCASE,vrwarnings TEXT COLLATE NOCASE,testfield INTEGER DEFAULT 0,landforms TEXT,soilsurveypolygonid INTEGER DEFAULT 0,CONSTRAINT fields_pkey PRIMARY KEY (fieldid));");
        // The INSERT has no column list, so it relies on fields_new and the recreated fields
        // having the same 11 columns in the same order; duplicate fieldid values make it fail on
        // the fields_pkey constraint.
        ChangesToMake.Add("INSERT INTO fields SELECT fieldid,deleted,fieldname,landlocation,acresnominal,acresgps,filesyncdirectoryname,vrwarnings,testfield,landforms,soilsurveypolygonid FROM fields_new;");
    }
    public static void Update3d(List<string> ChangesToMake)
    {
        // Runs last, once the rows are back in fields.
        ChangesToMake.Add("DROP TABLE IF EXISTS fields_new;");
    }

    public static void Update4(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE fields ADD COLUMN acresunit TEXT DEFAULT '';");
    }

    public static void Update5(List<string> ChangesToMake)
    {
        ChangesToMake.Add("ALTER TABLE fields ADD COLUMN shortfieldname TEXT DEFAULT '';");
        ChangesToMake.Add("UPDATE fields SET shortfieldname=''");
    }
    /// <summary>
    /// Adds latitude and longitude, each defaulting to 0.0, and sets every existing row to 0.0 for
    /// both.
    /// </summary>
    public static void Update6(List<string> changesToMake)
    {
        changesToMake.Add("ALTER TABLE fields ADD COLUMN latitude REAL DEFAULT 0.0;");
        changesToMake.Add("ALTER TABLE fields ADD COLUMN longitude REAL DEFAULT 0.0;");
        changesToMake.Add("UPDATE fields SET latitude=0.0");
        changesToMake.Add("UPDATE fields SET longitude=0.0");
    }

    public static void ReDownloadData(ClientDeviceUser clientDeviceUser)
    {
        TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo);
        tdr.ClientDeviceID = clientDeviceUser.ClientDeviceID;
        tdr.ObjectType = "field";
        // The queue sequence is fixed at "0" rather than passed in.
        tdr.QueueSeq = "0";
        tdr.Errors = false;
        tdr.Save();
    }
}
