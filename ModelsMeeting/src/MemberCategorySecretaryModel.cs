/*
 * An item of MemberModel.CategoryRelatedSecretaries, holding only its member's MemberCode.
 */
namespace Models.Meeting
{
    public class MemberCategorySecretaryModel
    {
        public int MemberCode { get; set; }
    }
}
