/*
 * An item of MemberModel.CategoryRelatedMembers, holding only its member's MemberCode.
 */
namespace Models.Meeting
{
    public class MemberCategoryMemberModel
    {
        public int MemberCode { get; set; }
    }
}
