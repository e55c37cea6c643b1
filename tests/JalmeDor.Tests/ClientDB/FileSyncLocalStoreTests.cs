/*
 * Exercises the file-sync side of the local store with real files and a real SQLite database under
 * a per-instance temporary folder. It covers CRFileIO's copy that also returns a checksum, saving
 * and deleting the file-sync setting and cache-directory records, and the schema updaters run over
 * a filesyncfiles table rebuilt in an older shape. Dispose clears SQLite's connection pools before
 * deleting the folder, so no pooled connection still holds a database file.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using CropRecordsClientDB;
using CropRecordsClientDB.Files;

namespace JalmeDor.Tests.ClientDB;

/// <summary>
/// The file-sync side of the local store through the program's own code: the checksummed copy,
/// the file-sync database's records and its schema upgrade.
/// </summary>
public class FileSyncLocalStoreTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "jalmedor-filesyncstore-" + Guid.NewGuid().ToString("N"));

    public FileSyncLocalStoreTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }

    /// <summary>
    /// The sizes cover an empty file, a small one and 131072 bytes (128 KiB), so the copy and hash
    /// are checked at zero length as well as on larger content.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1000)]
    [InlineData(131072)]
    public void CopyWithChecksum_CopiesTheFileAndReturnsItsSha1(int size)
    {
        var bytes = new byte[size];
        // Seeding Random with the size makes each case's bytes the same on every run.
        new Random(size).NextBytes(bytes);
        var source = Path.Combine(folder, "source.bin");
        File.WriteAllBytes(source, bytes);
        var dest = Path.Combine(folder, "dest.bin");

        var checksum = new CRFileIO().CopyWithChecksum(source, dest);

        // Convert.ToHexString gives uppercase hex, so the returned checksum must be the SHA-1 of
        // the written bytes in exactly that form.
        Assert.Equal(Convert.ToHexString(SHA1.HashData(bytes)), checksum);
        Assert.Equal(bytes, File.ReadAllBytes(dest));
    }

    [Fact]
    public async Task DeletedSettingAndCacheDirectory_NoLongerExistInDatabase()
    {
        var dbinfo = new FileSyncDB(Path.Combine(folder, "filesync.db"), new CREventSource()).dbinfo;
        var setting = new FileSyncSetting_Desktop(dbinfo);
        // Both records are saved first, so Delete acts on rows that really exist in the database.
        await setting.Save();
        var cacheDirectory = new FileSyncCacheDirectory_Desktop(dbinfo) { DirectoryPath = folder };
        await cacheDirectory.Save();

        await setting.Delete();
        await cacheDirectory.Delete();

        Assert.False(setting.ExistsInDatabase);
        Assert.False(cacheDirectory.ExistsInDatabase);
    }

    [Fact]
    public void OldFileSyncFilesTable_UpgradedInTheUpdatersOrder_KeepsItsRowAndGetsTheNewColumns()
    {
        // A new FileSyncDB brings the current schema. The table is then dropped and recreated in
        // its earlier shape with one row, so the updaters start from an old table that holds data.
        var fileSyncDB = new FileSyncDB(Path.Combine(folder, "filesync.db"), new CREventSource());
        // The table as it was before the collation change (Update9), with one stored file.
        fileSyncDB.FileSyncDbUpdates.RunChangesToMake(new List<string>
        {
            "DROP TABLE filesyncfiles",
            "CREATE TABLE filesyncfiles(filesyncfileid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,downloaded INTEGER DEFAULT 0,filedatechangedticks INTEGER default 0,filedatecreatedticks INTEGER default 0,isdirectory INTEGER default 0,lockdirectory INTEGER default 0,sha1checksum Text,filesize INTEGER default 0,folder Text,parentfolder Text,relativepath Text,filepath Text,filename Text,changed INTEGER DEFAULT 0,conflicted INTEGER DEFAULT 0,filesynctopichistoryid GUID NOT NULL,filesynctopicid GUID NOT NULL,foldermoveid GUID NOT NULL,syncenabled INTEGER DEFAULT 0,CONSTRAINT filesyncfiles_pkey PRIMARY KEY (filesyncfileid));",
            "INSERT INTO filesyncfiles(filesyncfileid,filename,filesynctopichistoryid,filesynctopicid,foldermoveid) VALUES (randomblob(16),'yield.csv',randomblob(16),randomblob(16),randomblob(16));",
        });

        var updates = fileSyncDB.FileSyncDbUpdates;
        // The updaters are called one by one in ascending number order, as the test's name
        // requires.
        updates.Update9_ChangeFileSyncFilesCollation();
        updates.Update17_AddColumnToFileSyncFiles();
        updates.Update18_AddColumnToFileSyncFiles2();
        updates.Update22_AddIndexToFileSyncFileDBTable();
        updates.Update26_FileSyncFile_Update6();
        updates.Update29_FileSyncFile();
        updates.Update30_FileSyncFile();

        // A separate connection on the same connection string reads the upgraded table directly,
        // bypassing the model classes.
        using var conn = new SQLiteConnection(fileSyncDB.dbinfo.ConnectionString);
        conn.Open();
        using var reader = new SQLiteCommand("SELECT filename,opdiagnostics,filedatechangedtickslocal,autodownload,manualdownload FROM filesyncfiles", conn).ExecuteReader();
        Assert.True(reader.Read());
        // -1 is the "no local time yet" that AddEditDeleteFileServerChangeType falls back from.
        Assert.Equal(new object[] { "yield.csv", "", -1L, 1L, 0L }, Enumerable.Range(0, 5).Select(i => reader[i]));
        // A second Read returning false proves the upgrade neither lost nor duplicated the row.
        Assert.False(reader.Read());
    }
}
