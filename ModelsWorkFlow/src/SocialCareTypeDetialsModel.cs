using System;

namespace Models.WorkFlow
{
    /// <summary>One level line of a social care type: the level and its name in the screen's language.</summary>
    public class SocialCareTypeDetialsModel
    {
        public int LevelCode { get; set; }
        public string LevelName { get; set; }
    }
}
