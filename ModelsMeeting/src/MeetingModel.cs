/*
 * Gathers a meeting's code and number with its branch, topic, member and category lists, each item
 * carrying a MeetingCode.
 */
using System.Collections.Generic;

namespace Models.Meeting
{
    public class MeetingModel
    {
        /// <summary>
        /// Nullable, so a meeting may have no code; the lists have no initializer and start null.
        /// </summary>
        public int? MeetingCode { get; set; }
        public string MeetingNo { get; set; }
        public List<MeetingBranchModel> MeetingBranchs { get; set; }
        public List<MeetingTopicModel> MeetingTopics { get; set; }
        public List<MeetingMemberModel> MeetingMembers { get; set; }
        public List<MeetingCategoryModel> MeetingCategories { get; set; }
    }
}
