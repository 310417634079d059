/*
 * An item of MemberModel.BranchRelatedMembers, holding only its member's MemberCode.
 */
namespace Models.Meeting
{
    public class MemberBranchModel
    {
        public int MemberCode { get; set; }
    }
}
