/*
 * Environments that server names map to; each selects a login config.
 */
namespace JalmeDor.Core
{
    public enum DeploymentEnvironment
    {
        UnitTesting,
        Test,
        Production
    }
}
