/*
 * Picks a field's GK-Field or GK-Farm sync topic from the repository's list of topics for that
 * field.
 */
using CropRecordsPCL.Models.FileSync;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

[SRDISingletonAsInterfaces]
public class FileSyncTopicLocator : IFileSyncTopicLocator
{
    readonly IFileSyncTopicBaseRepository _fileSyncTopicBaseRepository;

    public FileSyncTopicLocator(IFileSyncTopicBaseRepository fileSyncTopicBaseRepository)
    {
        _fileSyncTopicBaseRepository = fileSyncTopicBaseRepository;
    }

    /// <summary>
    /// Each call queries the repository afresh and returns the first topic whose TopicType matches
    /// exactly, or null if none does.
    /// </summary>
    public async Task<IFileSyncTopicBase> GetGKFieldTopic(ICompany company, IFarm farm, IField field, bool mobile) =>
        (await _fileSyncTopicBaseRepository.FileSyncTopicsForField(company, farm, field, mobile)
            .ConfigureAwait(false))
        .FirstOrDefault(t => t.TopicType == "GK-Field");

    /// <summary>
    /// Same lookup as GetGKFieldTopic, but matching GK-Farm.
    /// </summary>
    public async Task<IFileSyncTopicBase> GetGKFarmTopic(ICompany company, IFarm farm, IField field, bool mobile) =>
        (await _fileSyncTopicBaseRepository.FileSyncTopicsForField(company, farm, field, mobile)
            .ConfigureAwait(false))
        .FirstOrDefault(t => t.TopicType == "GK-Farm");
}
