namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A branch of the client as the consolidated dashboard lists it (table Branches of the client database).
    /// </summary>
    public class BranchModel
    {
        public int? BranchId { get; set; }
        public int? BranchCode { get; set; }
        public int? BranchGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? RoomsCount { get; set; }
    }
}
