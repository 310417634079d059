/*
 * Holds a social care type code with its level lines, one SocialCareTypeDetialsModel per level.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class SocialCareTypeModel
    {
        public int? SocialCareTypeCode { get; set; }
        public List<SocialCareTypeDetialsModel> SocialCareTypeDetialsNavigation { get; set; }
    }
}
