/*
 * Contract for choosing, from the changed files, those one kind of change handles.
 */
using CropRecordsPCL.Models.FileSync;
using System.Collections.Generic;

namespace CropRecordsPCL.FileSync;

public interface ProcessLocalChangesType
{
    List<IFileSyncFile> FilterToFileSyncFilesOfThisType(List<IFileSyncFile> changedFileSyncFiles);
}
