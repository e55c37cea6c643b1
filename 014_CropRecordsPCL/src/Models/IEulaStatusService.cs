/*
 * Checks and saves licence acceptance asynchronously; GetLocalDbUserEulaStatus is the one
 * synchronous call.
 */
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

public interface IEulaStatusService
{
    Task<EulaStatus> CheckEulaStatus();

    Task SaveAcceptedEula(EulaStatus eulaStatus);

    UserEulaStatus GetLocalDbUserEulaStatus();
}
