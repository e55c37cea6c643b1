using CropRecordsPCL.Models;
using System.Runtime.InteropServices;

namespace CropRecordsClientDB.Files
{
    public class CRDirectoryIO : ICRDirectoryIO
    {
        public bool Exists(FilePathApp path)
        {
            return Directory.Exists(path.ToString());
        }

        public ICRDirectoryInfo GetDirectoryInfo(FilePathApp path)
        {
            return new CRDirectoryInfo(path);
        }

        public ICRDirectoryInfo CreateDirectory(FilePathApp path)
        {
            return new CRDirectoryInfo(Directory.CreateDirectory(path.ToString()));
        }

        /// <summary>
        /// Returns null when the directory already exists, so null means nothing was created.
        /// </summary>
        public ICRDirectoryInfo? CreateDirectoryIfItDoesntExist(FilePathApp path)
        {
            if(Exists(path))
            {
                return null;
            }

            return CreateDirectory(path);
        }

        public FilePathApp[] GetFiles(FilePathApp path)
        {
            string[] filePaths = Directory.GetFiles(path.ToString());

            FilePathApp[] result = new FilePathApp[filePaths.Length];

            for(int x = 0; x < filePaths.Length; x++)
            {
                result[x] = new FilePathApp(filePaths[x]);
            }

            return result;
        }

        public ICRDirectoryInfo GetParent(FilePathApp path)
        {
            return new CRDirectoryInfo(Directory.GetParent(path.ToString()));
        }

        public FilePathApp[] GetDirectories(FilePathApp path)
        {
            string[] directories = Directory.GetDirectories(path.ToString());

            FilePathApp[] result = new FilePathApp[directories.Length];

            for(int x = 0; x < directories.Length; x++)
            {
                result[x] = new FilePathApp(directories[x]);
            }

            return result;
        }

        public void Delete(FilePathApp path)
        {
            Directory.Delete(path.ToString());
        }

        /// <summary>
        /// Moves a tree by walking it without recursion, moving files one by one and removing the
        /// emptied source folders from the bottom up.
        /// </summary>
        public MoveDirectoryResult MoveDirectory(FilePathApp sourcePath, FilePathApp destinationPath)
        {
            MoveDirectoryResult result = new MoveDirectoryResult();

            string sourceDirectory = Path.GetFullPath(sourcePath.ToString());

            string destinationDirectory = Path.GetFullPath(destinationPath.ToString());

            if(!Directory.Exists(sourceDirectory))
            {
                result.ErrorCode = MoveDirectoryError.SourceDirectoryNotFound;

                return result;
            }

            // Both paths are full paths here, so relative and absolute forms of the same folder
            // count as identical.
            if(sourceDirectory == destinationDirectory)
            {
                result.ErrorCode = MoveDirectoryError.SourceSameAsDestination;

                return result;
            }

            if(destinationDirectory == "")
            {
                result.ErrorCode = MoveDirectoryError.DestinationPathEmpty;

                return result;
            }

            // The destination's parent is made first so the top-level destination folder can be
            // created inside it.
            string parentDirectory = Directory.GetParent(destinationDirectory)!.FullName;

            if(!Directory.Exists(parentDirectory))
            {
                Directory.CreateDirectory(parentDirectory);
            }

            try
            {
                // Set up some stacks so that we don't have to use recursion to perform the search and move logic.
                Stack<string> stack = new Stack<string>(20);
                stack.Push(sourceDirectory);

                Stack<string> directoryStack = new Stack<string>(20);
                directoryStack.Push(sourceDirectory);


                while(stack.Count > 0)
                {
                    string sourceSubDirectory = stack.Pop();

                    // Create the same directory in the destination folder if it doesn't already exist.
                    string destinationSubDirectory = sourceSubDirectory.Replace(sourceDirectory, destinationDirectory);

                    if(!Directory.Exists(destinationSubDirectory))
                    {
                        Directory.CreateDirectory(destinationSubDirectory);
                    }

                    IEnumerable<string>? subDirectories = null;

                    try
                    {
                        subDirectories = Directory.GetDirectories(sourceSubDirectory);
                    }
                    catch(UnauthorizedAccessException e)
                    {
                        // A folder that cannot be read is skipped along with its files and
                        // subfolders, which stay in the source.
                        continue;
                    }
                    catch(DirectoryNotFoundException e)
                    {
                        continue;
                    }


                    IEnumerable<string>? sourceFiles = null;

                    try
                    {
                        sourceFiles = Directory.EnumerateFiles(sourceSubDirectory);
                    }
                    catch(UnauthorizedAccessException e)
                    {
                        continue;
                    }
                    catch(DirectoryNotFoundException e)
                    {
                        continue;
                    }



                    foreach(string sourceFilePathString in sourceFiles)
                    {
                        // Convert the source file path in to a FilePathApp
                        FilePathApp sourceFilePath = new FilePathApp(sourceFilePathString);

                        FilePathApp destinationFilePath = sourceFilePath.Replace(sourceDirectory, destinationDirectory);

                        // When the file already exists at the destination, a newer source replaces
                        // it; an older source is not moved and is reported as an error.
                        MoveSingleFileResult moveSingleFileResult = MoveSingleFile(sourceFilePath, destinationFilePath, FileConflictMode.OverwriteIfNewer);

                        if(!moveSingleFileResult.Success)
                        {
                            result.FileMoveErrors.Add(new FileMoveError()
                            {
                                SourceFilePath = sourceFilePath.ToString(),
                                DestinationFilePath = destinationFilePath.ToString()
                            });
                        }
                    }

                    // Now that all of the files in the current directory have been moved, go through all subdirectories.

                    foreach(string subDirectory in subDirectories)
                    {
                        // Push every subdirectory on to the stack so that we know the process needs to be repeated with that subdirectory.
                        stack.Push(subDirectory);

                        // Push every subdirectory on to the directory stack so that, in the end, we can delete all directories starting from the bottom up. 
                        directoryStack.Push(subDirectory);
                    }
                }

                // Stack order pops children before their parents, so each folder is already empty
                // when its turn comes, unless files failed to move.
                while(directoryStack.Count > 0)
                {
                    // Now that all the files have been moved, delete all the directories
                    // We need to loop through the directories from the bottom up so that we delete in the right order
                    string directoryToDelete = directoryStack.Pop();

                    try
                    {
                        // Deletes only empty folders, so a folder that still holds unmoved files
                        // stays in place.
                        Directory.Delete(directoryToDelete);
                    }
                    catch(Exception e)
                    {
                        // Do Nothing.
                        // If we can't delete a directory then leave it.
                    }

                }

                // Success means the walk finished; single-file errors are kept in FileMoveErrors.
                result.Success = true;
            }
            catch(IOException e)
            {
            }

            return result;
        }

        private MoveSingleFileResult MoveSingleFile(FilePathApp sourceFilePath, FilePathApp destinationFilePath, FileConflictMode fileConflictMode)
        {
            MoveSingleFileResult result = new MoveSingleFileResult();

            bool fileMoveAttemptFailed = false;

            if(File.Exists(destinationFilePath.ToString()))
            {
                // Check whether or not the file exists in the destination.
                // If it does then check the last write time to see whether or not we should overwrite the file.
                FileInfo sourceFileInfo = new FileInfo(sourceFilePath.ToString());

                FileInfo destinationFileInfo = new FileInfo(destinationFilePath.ToString());

                // Only a newer source replaces the destination; if it is not newer the destination
                // stays and the move below fails.
                if(sourceFileInfo.LastWriteTimeUtc > destinationFileInfo.LastWriteTimeUtc)
                {
                    // Delete the destination file and then move the source file to the destinaiton.
                    try
                    {
                        if(destinationFileInfo.IsReadOnly)
                        {
                            // We're going to remove the read only attribute from the destination file, but we're not gonna put it back again.

                            destinationFileInfo.IsReadOnly = false;
                        }

                        // After a delete fails, no move is attempted and the file is reported as
                        // locked, whatever the error.
                        File.Delete(destinationFilePath.ToString());
                    }
                    catch(IOException e)
                    {
                        fileMoveAttemptFailed = true;

                        result.DestinationFileLocked = true;
                    }
                    catch(UnauthorizedAccessException e)
                    {
                        fileMoveAttemptFailed = true;

                        result.DestinationFileLocked = true;
                    }
                    catch(Exception e)
                    {
                        fileMoveAttemptFailed = true;

                        result.DestinationFileLocked = true;
                    }
                }
            }

            if(!fileMoveAttemptFailed)
            {
                // Move the source file.
                try
                {
                    File.Move(sourceFilePath.ToString(), destinationFilePath.ToString());

                    // An IOException, such as the destination already existing, leaves Success
                    // false without marking AccessDenied.
                    result.Success = true;
                }
                catch(IOException e)
                {
                }
                catch(UnauthorizedAccessException e)
                {
                    result.Success = false;
                    result.AccessDenied = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the whole tree and lists every file that another process holds open; folders that
        /// cannot be read are listed separately.
        /// </summary>
        public CheckForLocksResult CheckForLocks(FilePathApp directoryPath)
        {
            CheckForLocksResult result = new CheckForLocksResult();

            Stack<string> stack = new Stack<string>(20);
            if(!Directory.Exists(directoryPath.ToString()))
            {
                result.ErrorCode = CheckForLocksError.DirectoryNotFound;

                return result;
            }

            stack.Push(directoryPath.ToString());

            while(stack.Count > 0)
            {
                string sourceSubDirectoryString = stack.Pop();

                IEnumerable<string>? subDirectories = null;

                try
                {
                    subDirectories = Directory.GetDirectories(sourceSubDirectoryString);
                }
                catch(UnauthorizedAccessException e)
                {
                    continue;
                }
                catch(DirectoryNotFoundException e)
                {
                    continue;
                }

                IEnumerable<string>? sourceFilePaths = null;

                try
                {
                    sourceFilePaths = Directory.EnumerateFiles(sourceSubDirectoryString);
                }
                catch(UnauthorizedAccessException e)
                {
                    result.UnAuthorizedDirectories.Add(sourceSubDirectoryString);

                    continue;
                }
                catch(DirectoryNotFoundException e)
                {
                    //The directory has been deleted we don't care about it anymore
                    continue;
                }

                foreach(string sourceFilePathString in sourceFilePaths)
                {
                    try
                    {
                        if(IsFileLocked(sourceFilePathString))
                        {
                            result.LockedFiles.Add(sourceFilePathString);
                            result.LocksExist = true;
                        }
                    }
                    catch(FileNotFoundException e)
                    {
                        //The file has been deleted we don't care about it anymore
                        continue;
                    }
                }



                foreach(string subDirectory in subDirectories)
                {
                    // Push every subdirectory on to the stack so that we know the process needs to be repeated with that subdirectory.
                    stack.Push(subDirectory);
                }
            }

            return result;
        }

        public bool IsFileLocked(string filePath)
        {
            try
            {
                // Opening for read-write with no sharing fails if any other handle holds the file.
                using(FileStream stream = File.Open(filePath, FileMode.Open))
                {
                }
            }
            catch(IOException e)
            {
                //check if message is for a File IO
                var errorCode = Marshal.GetHRForException(e) & ((1 << 16) - 1);

                // Other IO errors count as not locked, and a missing file throws
                // FileNotFoundException, which the caller catches.
                return errorCode == 32 || errorCode == 33;
            }
            catch(UnauthorizedAccessException e)
            {
                // A read-only or access-restricted file cannot be opened for writing; it is not
                // counted as locked.
                return false;
            }

            //file is not locked
            return false;
        }

        public void RenameDirectory(FilePathApp oldPath, FilePathApp newPath)
        {
            string oldFolderName = Path.GetFileName(oldPath.ToString());

            string newFolderName = Path.GetFileName(newPath.ToString());

            // Paths that differ only in letter case need special handling, since a direct move
            // between them can fail on a file system that ignores case.
            bool isCaseChange = oldPath.ToString().Equals(newPath.ToString(), StringComparison.OrdinalIgnoreCase);

            if(oldPath == newPath)
            {
                // If the file path is an exact match then we don't need to do anything.
                return;
            }

            // A move to a path that differs by more than case fails if the target already exists.
            if(!isCaseChange)
            {
                // This is not a case change operation so we can move the directory to the target path
                Directory.Move(oldPath.ToString(), newPath.ToString());
                return;
            }

            if(oldFolderName == newFolderName)
            {
                // This is a case change operation but the only difference is in the path paths.
                // There is nothing that we need to do here because no changes need to be made.
                return;
            }

            // Moving through a temporary name lets the folder take the new casing.
            if(oldFolderName.Equals(newFolderName, StringComparison.OrdinalIgnoreCase))
            {
                // This is a case change operation so we can't directly move the directory to the target path.
                // We have to do a longwinded two-step move operation.

                string tempFolderPath = $"{oldPath}_Renaming_{Guid.Empty}.crtemp";

                Directory.Move(oldPath.ToString(), tempFolderPath);

                Directory.Move(tempFolderPath, newPath.ToString());
            }
        }

        public void EmptyDirectory(FilePathApp filePath)
        {
            // Remove files and directories from a directory without removing the original directory.

            System.IO.DirectoryInfo directoryInfo = new DirectoryInfo(filePath.ToString());

            EmptyDirectory(directoryInfo);
        }

        /// <summary>
        /// Deletes files first, then empties and removes each subfolder depth first; any file that
        /// cannot be deleted throws and stops the whole job.
        /// </summary>
        private void EmptyDirectory(System.IO.DirectoryInfo directoryInfo)
        {
            if(!directoryInfo.Exists)
            {
                return;
            }

            foreach(System.IO.FileInfo file in directoryInfo.GetFiles())
            {
                file.Delete();
            }
            foreach(System.IO.DirectoryInfo subDirectory in directoryInfo.GetDirectories())
            {
                EmptyDirectory(subDirectory);

                Directory.Delete(subDirectory.FullName);
            }
        }




    }
}
