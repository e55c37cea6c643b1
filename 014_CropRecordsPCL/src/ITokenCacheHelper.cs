/*
 * Enables serialization on a Microsoft.Identity.Client token cache passed in.
 */
using Microsoft.Identity.Client;

namespace CropRecordsPCL;

public interface ITokenCacheHelper
{
    void EnableSerialization(ITokenCache tokenCache);
}
