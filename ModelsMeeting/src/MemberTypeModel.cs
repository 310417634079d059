/*
 * Lookup record with a nullable MemberTypeCode, a Name and an Arabic_Name.
 */
namespace Models.Meeting
{
    public class MemberTypeModel
    {
        public int? MemberTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
