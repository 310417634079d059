/*
 * Link row giving a user a branch code with an IsConsolidated flag; only the user end is
 * navigable.
 */
namespace DAL.Common
{
    public partial class SecurityUserBranch
    {
        public int SecurityUserBranchCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int BranchCode { get; set; }
        public bool IsConsolidated { get; set; }
    
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
