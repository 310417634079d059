namespace Models.BasicData
{
    /// <summary>
    /// The manager of one organisation group within an organisation unit.
    /// </summary>
    public class OrganizationStructureAndGroupModel
    {
        public int? OrganizationStructureId { get; set; }

        public int? OrganizationGroupCode { get; set; }

        public int? ManagerCode { get; set; }
    }
}
