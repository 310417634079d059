/*
 * An item of MeetingModel.MeetingMembers, holding only its meeting's MeetingCode.
 */
namespace Models.Meeting
{
    public class MeetingMemberModel
    {
        public int MeetingCode { get; set; }
    }
}
