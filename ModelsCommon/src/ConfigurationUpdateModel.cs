using System;

namespace Models.Common
{
    /// <summary>
    /// One database update script applied to the branch (its number, file and when it ran).
    /// </summary>
    public class ConfigurationUpdateModel
    {
        public int UpdateNumber { get; set; }
        public string FileName { get; set; }
        public DateTime? UpdateDate { get; set; }
    }
}
