/*
 * Adapts the desktop IFileSyncTopicRepository to the base-typed IFileSyncTopicBaseRepository by
 * forwarding each lookup and widening the results to base interfaces. Arguments arrive typed as
 * the base interface and are narrowed with `as` before forwarding, so an object of another
 * implementation is passed on as null. Save does not go through the wrapped repository and calls
 * the topic's own Save instead.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB;

[SRRepo]
public class FileSyncTopicBaseRepository_Desktop : IFileSyncTopicBaseRepository
{
    private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
    
    public FileSyncTopicBaseRepository_Desktop(IFileSyncTopicRepository fileSyncTopicRepository)
    {
        _fileSyncTopicRepository = fileSyncTopicRepository;
    }

    public async Task<IFileSyncTopicBase> GetByID(Guid id)
    {
        return await _fileSyncTopicRepository.GetByID(id);
    }

    public IFileSyncTopicBase CreateNew()
    {
        return _fileSyncTopicRepository.CreateNew();
    }

    public async Task<List<IFileSyncTopicHistoryBase>> GetFileSyncTopicHistories(IFileSyncTopicBase fileSyncTopicBase)
    {
        // Cast plus ToList builds a new list, because a List of a more specific type cannot be
        // returned as a List of the base interface.
        return (await _fileSyncTopicRepository.GetFileSyncTopicHistories(fileSyncTopicBase as IFileSyncTopic))
            .Cast<IFileSyncTopicHistoryBase>().ToList();
    }

    public async Task<IFileSyncTopicHistoryBase?> GetFileSyncTopicHistoryForFilePath(IFileSyncTopicBase fileSyncTopicBase, string filePath)
    {
        return await _fileSyncTopicRepository.GetFileSyncTopicHistoryForFilePath(fileSyncTopicBase as IFileSyncTopic, filePath);
    }

    public async Task<List<IFileSyncTopicBase>> FileSyncTopicsForField(ICompany company, IFarm farm, IField field, bool mobile)
    {
        return (await _fileSyncTopicRepository.FileSyncTopics(field)).Cast<IFileSyncTopicBase>().ToList();
    }

    public async Task<List<IFileSyncTopicHistoryBase>> GetFileSyncTopicHistoriesInExactSubFolder(IFileSyncTopicBase fileSyncTopicBase, string folderPath)
    {
        // This narrows to the concrete FileSyncTopicDesktop rather than IFileSyncTopic, so only
        // that class reaches the repository as non-null.
        return (await _fileSyncTopicRepository.GetFileSyncTopicHistoriesInExactSubFolder(fileSyncTopicBase as FileSyncTopicDesktop,
            folderPath)).Cast<IFileSyncTopicHistoryBase>().ToList();
    }

    public async Task Save(IFileSyncTopicBase fileSyncTopicBase)
    {
        await fileSyncTopicBase.Save();
    }
}
