/*
 * View of a directory: its name, its full FilePathApp path, UTC write and creation times and
 * whether it exists, with deletion and enumeration of its files and subfolders.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface ICRDirectoryInfo
    {
        string Name { get; }
        FilePathApp FullName { get; }
        DateTime LastWriteTimeUtc { get; }
        DateTime CreationTimeUtc { get; }
        bool Exists { get; }
        void Delete();
        IEnumerable<ICRFileInfo> EnumerateFiles();
        IEnumerable<ICRDirectoryInfo> EnumerateDirectories();
    }
}
