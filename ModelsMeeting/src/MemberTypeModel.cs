/*
 * Holds only a nullable MemberTypeCode, so an instance may carry no code.
 */
namespace Models.Meeting
{
    public class MemberTypeModel
    {
        public int? MemberTypeCode { get; set; }
    }
}
