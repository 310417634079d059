/*
 * Configuration parameter numbers; the only one is PrivilegeDependonOrganizationStructure (1).
 */
namespace Models.Common
{
    public enum ConfigurationParameters
    {
        PrivilegeDependonOrganizationStructure = 1
    }
}
