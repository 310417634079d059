/*
 * An item of MeetingModel.MeetingTopics, holding only its meeting's MeetingCode.
 */
namespace Models.Meeting
{
    public class MeetingTopicModel
    {
        public int MeetingCode { get; set; }
    }
}
