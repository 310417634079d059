/*
 * Describes a member by code and English and Arabic names, with three lists whose items each point
 * back to the member by MemberCode.
 */
using System.Collections.Generic;

namespace Models.Meeting
{
    public class MemberModel
    {
        /// <summary>
        /// Nullable, so a member may have no code; the three lists have no initializer and start
        /// null.
        /// </summary>
        public int? MemberCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsFromMeeting { get; set; }
        public List<MemberCategorySecretaryModel> CategoryRelatedSecretaries { get; set; }
        public List<MemberBranchModel> BranchRelatedMembers { get; set; }
        public List<MemberCategoryMemberModel> CategoryRelatedMembers { get; set; }
    }
}
