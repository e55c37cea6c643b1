/*
 * Declares async queries for file instances: every instance of one file reference, plus cloud
 * provider download and upload URLs. The upload URL can be requested by instance data or by id.
 * Each call requires a token.
 */
using System.Threading;

namespace CropRecordsPCL.Models
{
   public interface IFileInstanceAsyncRepository : IAsyncRepository<IFileInstanceProperties>
   {
      Task<IEnumerable<IFileInstanceProperties>> ForFile(Guid fileRefId, CancellationToken cancellationToken);
      Task<string> GetCloudProviderDownloadUrl(Guid id, CancellationToken cancellationToken);
      Task<string> GetCloudProviderUploadUrl(IFileInstanceProperties target, CancellationToken cancellationToken);
      Task<string> GetCloudProviderUploadUrl(Guid id, CancellationToken cancellationToken);
   }
}
