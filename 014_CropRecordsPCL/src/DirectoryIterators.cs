/*
 * Lazily yields the full path of each file in a directory. When requested, it then recurses
 * depth-first into each subdirectory, yielding that subdirectory's own files before descending
 * further.
 */
using System.Collections.Generic;
using System.IO;

public class DirectoryIterators
{
    public static IEnumerable<string> DirectoryAllFilesIterator(string directoryPath, bool includeSubDirectories)
    {
        // As an iterator, this body does not run until enumeration starts, so a missing directory
        // throws at that point rather than at the call.
        DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);

        IEnumerable<FileInfo> files = directoryInfo.EnumerateFiles();
        foreach (FileInfo file in files)
        {
            yield return file.FullName;
        }
        if (includeSubDirectories)
        {
            IEnumerable<DirectoryInfo> subDirectories = directoryInfo.EnumerateDirectories();
            foreach (DirectoryInfo subDirectory in subDirectories)
            {
                foreach (string fileFullName in DirectoryAllFilesIterator(subDirectory.FullName, includeSubDirectories))
                {
                    yield return fileFullName;
                }
            }
        }
    }
}
