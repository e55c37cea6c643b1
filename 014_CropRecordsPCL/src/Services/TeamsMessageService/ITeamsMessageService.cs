/*
 * Sends one TeamsMessageRequest asynchronously; the cancellation token is nullable and defaults to
 * null.
 */
using System.Threading;
using System.Threading.Tasks;
using RenraTec.Services.TeamsMessageService;

namespace CropRecordsPCL.Services.TeamsMessageService;

public interface ITeamsMessageService
{
	Task SendMessageAsync(TeamsMessageRequest request, CancellationToken? ct = null);
}
