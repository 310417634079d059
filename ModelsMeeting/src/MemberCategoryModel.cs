/*
 * Lookup record with a nullable MemberCategoryCode, a Name and an Arabic_Name.
 */
namespace Models.Meeting
{
    public class MemberCategoryModel
    {
        public int? MemberCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
