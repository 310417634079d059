/*
 * Holds only a nullable MemberCategoryCode, so an instance may carry no code.
 */
namespace Models.Meeting
{
    public class MemberCategoryModel
    {
        public int? MemberCategoryCode { get; set; }
    }
}
