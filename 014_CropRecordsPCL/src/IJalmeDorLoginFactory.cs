/*
 * Builds an ILoginTokenProvider from login args and a token cache.
 */
namespace CropRecordsPCL;

public interface IJalmeDorLoginFactory
{
    ILoginTokenProvider CreateJalmeDorLogin(JalmeDorLoginArgs jalmeDorLoginArgs, MELLAREXTokenCache tokenCache);
}
