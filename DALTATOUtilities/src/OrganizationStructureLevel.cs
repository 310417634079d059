namespace DALTATO.Utilities
{
    /// <summary>
    /// The level of the organization structure a request takes its place from (AddOrganizationStructureFrom).
    /// </summary>
    public enum OrganizationStructureLevel
    {
        Department = 1 // value not given by the first commit
    }
}
