/*
 * Holds a topic's nullable code, English and Arabic names, attachment text and IsFromMeeting flag.
 */
namespace Models.Meeting
{
    public class TopicModel
    {
        public int? TopicCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Attachment { get; set; }
        public bool IsFromMeeting { get; set; }
    }
}
