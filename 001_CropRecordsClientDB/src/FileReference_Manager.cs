/*
 * Creates, locates and transforms stored files as FileReference records. CreateFromFile is the
 * common path: it measures and hashes a source file, saves a FileReference row, copies the file
 * into the user files directory under the reference id, and saves a ready FileInstance for that
 * copy. CreateFromBitmap2 and the two rotate methods first write a new JPEG to a temporary
 * directory and then pass it to CreateFromFile, so each yields a new reference instead of changing
 * the old one. FileInstances queries fileinstances while holding the shared DatabaseLocker lock,
 * and GetLocalFilePath takes the first ready instance it returns.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;
using NLog;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace CropRecordsClientDB
{
    public static class FileReference_Manager
    {



        /// <summary>
        /// Decodes the image at filePath and re-encodes it as a quality-100 JPEG named by a fresh
        /// GUID in the daily temp directory, then registers that JPEG through CreateFromFile. Any
        /// exception is logged and turned into a null return.
        /// </summary>
        public static FileReference CreateFromBitmap2(DBInfo dbinfo, string filePath)
        {
            FileReference fileReference = null;

         
            try
            {
               

                SKBitmap scaledResizedOriginalImage = CropRecordsPCL.Helper.Bitmap_Helper.GetSkBitmapFromFile(filePath);
                Guid newGuid = System.Guid.NewGuid();
                var tempdir = dbinfo.TempDirectoryDaily;
                // Creates the daily temp directory when needed so the JPEG save below has a target
                // folder.
                if (!System.IO.Directory.Exists(tempdir)) { System.IO.Directory.CreateDirectory(tempdir); }
                string ImagePath = Path.Combine(tempdir, newGuid.ToString() + ".jpg");

                // If no bitmap came back, nothing is written and the method returns null.
                if (scaledResizedOriginalImage != null)
                {
                    CropRecordsPCL.Helper.Bitmap_Helper.SaveSKBitmapAsJPG(scaledResizedOriginalImage, ImagePath, 100);
                    // The bitmap is disposed once the JPEG is on disk, which frees its native
                    // pixel memory before the slower hashing and copying in CreateFromFile.
                    scaledResizedOriginalImage.Dispose();
                    scaledResizedOriginalImage = null;

                    fileReference = CreateFromFile(dbinfo, ImagePath);
                }            
            }
            catch (Exception ex)
            {                
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                fileReference = null;
            }

            return fileReference;
        }




        /// <summary>
        /// If SourceFilePath does not exist, the method still returns a new FileReference, but it
        /// holds only a fresh id and nothing is saved or copied. Any exception is logged and gives
        /// null. If the copy or the instance save throws, the FileReference row saved earlier stays
        /// in the database while the method returns null.
        /// </summary>
        public static FileReference CreateFromFile(DBInfo dbinfo, string SourceFilePath)
        {
            FileReference fileReference = null;

            try
            {
                fileReference = new FileReference(dbinfo);
                fileReference.FileReferenceID = System.Guid.NewGuid();


                if (File.Exists(SourceFilePath) == true)
                {
                    FileInfo info = new FileInfo(SourceFilePath);
                    string FileExtension = info.Extension;


                    string SourceFileName = Path.GetFileName(SourceFilePath);

                    fileReference.FileName = SourceFileName;
                    fileReference.FileSize = info.Length;
                    fileReference.FileDateChangedTicks = info.LastWriteTimeUtc.Ticks;
                    fileReference.FileDateCreatedTicks = info.CreationTimeUtc.Ticks;
                    // Both checksums are computed from the source file before the copy, so they
                    // describe the bytes that are about to be copied.
                    fileReference.Md5checksum = CropRecordsPCL.Helper.MD5_Helper.MD5Checksum(SourceFilePath);
                    fileReference.SHA1checksum = CropRecordsPCL.Helper.Sha1_Helper.SHA1CHecksumForFileName(SourceFilePath);                   

                    // The reference row is written before the file is copied, and the FileInstance
                    // below points to this id.
                    fileReference.Save();


                    // The copy takes the reference id as its name and keeps the source extension.
                    // For example, photo.jpg becomes <id>.jpg in DBUserFilesDirectory, while
                    // FileName keeps photo.jpg.
                    string DestFile = Path.Combine(dbinfo.DBUserFilesDirectory, fileReference.FileReferenceID.ToString() + FileExtension);



                    // File.Copy without overwrite throws if the destination already exists; the
                    // fresh GUID in the name makes that case unlikely.
                    File.Copy(SourceFilePath, DestFile);
                    FileInstance fi = new FileInstance(dbinfo);
                    fi.FileReferenceID = fileReference.FileReferenceID;
                    fi.FileName = fileReference.FileReferenceID.ToString() + FileExtension;
                    // Marked ready because the copy is complete, which lets FileInstances with
                    // OnlyCompleted true, and so GetLocalFilePath, find it.
                    fi.Ready = true;
                    fi.Save();

                }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                
                fileReference = null;
            }
            return fileReference;

        }
        /// <summary>
        /// Returns the full path of the first ready instance, or an empty string if the reference
        /// has none. The query has no ORDER BY, so when several instances exist, "first" follows
        /// the database's result order.
        /// </summary>
        public static string GetLocalFilePath(this FileReference filereference)
        {
            string localFilePath = "";            
            System.Collections.Generic.List<FileInstance> instances =            FileInstances(filereference, true);

            if (instances != null && instances.Count > 0)
            {
                localFilePath = instances[0].FullFilePath();
            }

            return localFilePath;
        }
        /// <summary>
        /// Saves a new instance named with the reference id plus the extension of FileName, for
        /// example &lt;id&gt;.png for FileName scan.png. Ready is not set here.
        /// </summary>
        public static FileInstance CreateFileInstance(this FileReference filereference)
        {
            FileInstance fi = new FileInstance(filereference.DBInfo);
            fi.FileReferenceID = filereference.FileReferenceID;
            fi.FileName = filereference.FileReferenceID.ToString() + Path.GetExtension(filereference.FileName);
            fi.Save();

            return fi;
        }

        /// <summary>
        /// Collects every instance row for this reference and loads each one again by id through
        /// the FileInstance constructor. OnlyCompleted limits the rows to ready=1. If nothing
        /// matches, the result is an empty list rather than null.
        /// </summary>
        public static System.Collections.Generic.List<FileInstance> FileInstances(this FileReference fileReference, bool OnlyCompleted)
        {
            System.Collections.Generic.List<FileInstance> InstanceList = new System.Collections.Generic.List<FileInstance>();

            // Locks on the DatabaseLocker type, the same lock GPSLocation takes, so database
            // access along these paths is serialized within the process.
            lock (typeof(DatabaseLocker))
            {
                string CommandString = "SELECT fileinstanceid FROM fileinstances WHERE filereferenceid=@filereferenceid";
                if (OnlyCompleted)
                {
                    CommandString += " and fileinstances.ready=1";
                }
                using (SQLiteConnection conn = new SQLiteConnection(fileReference.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand Command = new SQLiteCommand(CommandString, conn))
                    {
                        Command.Parameters.AddWithValue("@filereferenceid", fileReference.FileReferenceID);
                        using (SRSQLiteDataAdapter adap = new SRSQLiteDataAdapter(Command, null))
                        {
                            DataTable Tab = new DataTable();
                            adap.Fill(Tab);

                            if (Tab != null)
                            {

                                foreach (DataRow r in Tab.Rows)
                                {
                                    // The cast expects the adapter to return fileinstanceid as a
                                    // Guid; any other type throws InvalidCastException out of this
                                    // method.
                                    Guid fileinstanceID = (Guid)r["fileinstanceid"];
                                    FileInstance fi = new FileInstance(fileReference.DBInfo, fileinstanceID);
                                    InstanceList.Add(fi);
                                }
                            }
                        }
                    }
                    conn.Close();
                }
            }
            return InstanceList;
        }

        /// <summary>
        /// Writes a left-rotated copy of the first ready local file to a GUID-named JPEG in the
        /// system temp path and registers it as a new FileReference, leaving the original
        /// untouched. Returns null if no rotated file appeared. Exceptions are written to the
        /// console and rethrown, but CreateFromFile itself reports failure as null.
        /// </summary>
        public static FileReference RotateLeft(this FileReference fileReference)
        {
            try
            {
                string filename = fileReference.GetLocalFilePath();
                string newfile = Path.Combine(System.IO.Path.GetTempPath(), $"{Guid.NewGuid()}.jpg");
                CropRecordsPCL.Helper.ImageHelper.RotateLeft(filename, newfile);

                if (System.IO.File.Exists(newfile))
                {
                    return FileReference_Manager.CreateFromFile(fileReference.DBInfo, newfile);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

            return null;
        }

        /// <summary>
        /// Works like RotateLeft with a right rotation. The result is a separate reference with its
        /// own id, so callers have to switch to the returned object.
        /// </summary>
        public static FileReference RotateRight(this FileReference fileReference)
        {
            try
            {
                string filename = fileReference.GetLocalFilePath();
                string newfile = Path.Combine(System.IO.Path.GetTempPath(), $"{Guid.NewGuid()}.jpg");
                CropRecordsPCL.Helper.ImageHelper.RotateRight(filename, newfile);

                if (System.IO.File.Exists(newfile))
                {
                    return FileReference_Manager.CreateFromFile(fileReference.DBInfo, newfile);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

            return null;
        }
    }
}
