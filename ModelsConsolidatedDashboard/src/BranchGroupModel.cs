using System.Collections.Generic;

namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// A group (area) of branches (table BranchGroups); BranchId holds the ids of the branches chosen for the group when it is saved.
    /// </summary>
    public class BranchGroupModel
    {
        public int? BranchGroupId { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public List<BranchModel> Branches { get; set; }
        public List<int> BranchId { get; set; }
    }
}
