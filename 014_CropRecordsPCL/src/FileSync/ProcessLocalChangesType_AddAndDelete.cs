/*
 * Splits changed sync files into four kinds by directory flag and deleted flag, so every file
 * belongs to exactly one kind. Each filter returns a new list. The two directory filters also sort
 * by path length, so parents and children are handled in dependency order.
 */
using CropRecordsPCL.ServerConnection;
using System.Collections.Generic;
using System;
using System.Linq;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.FileSync
{
  public class ProcessLocalChangesType_AddDirectories : ProcessLocalChangesType
  {

    public List<IFileSyncFile> FilterToFileSyncFilesOfThisType(List<IFileSyncFile> changedFileSyncFiles)
    {
      List<IFileSyncFile> retval = changedFileSyncFiles.Where(fsf => fsf.IsDirectory && !fsf.Deleted ).ToList();
      // Shortest paths first: a parent's path is shorter than any child's, so parents come before
      // their contents; equal lengths have no set order.
      retval.Sort((fsf1, fsf2) => (fsf1.FilePath.Length.CompareTo(fsf2.FilePath.Length)));
      return retval;
    }
  }
  public class ProcessLocalChangesType_AddEditFiles : ProcessLocalChangesType
  {

    public List<IFileSyncFile> FilterToFileSyncFilesOfThisType(List<IFileSyncFile> changedFileSyncFiles)
    {
      return changedFileSyncFiles.Where(fsf => !fsf.IsDirectory && !fsf.Deleted).ToList();
    }

  }
  public class ProcessLocalChangesType_DeleteDirectories : ProcessLocalChangesType
  {

    public List<IFileSyncFile> FilterToFileSyncFilesOfThisType(List<IFileSyncFile> changedFileSyncFiles)
    {
      List<IFileSyncFile> deletedDirectories = changedFileSyncFiles.Where(fsf => fsf.IsDirectory && fsf.Deleted).ToList();
      // The negated compare puts the longest paths first, so nested directories come before the
      // directories holding them.
      deletedDirectories.Sort((fsf1, fsf2) => -1 * (fsf1.FilePath.Length.CompareTo(fsf2.FilePath.Length)));
      return deletedDirectories;
    }
  }
  public class ProcessLocalChangesType_DeleteFiles : ProcessLocalChangesType
  {

    public List<IFileSyncFile> FilterToFileSyncFilesOfThisType(List<IFileSyncFile> changedFileSyncFiles)
    {
      return changedFileSyncFiles.Where(fsf => !fsf.IsDirectory && fsf.Deleted).ToList();
    }
  }
}
