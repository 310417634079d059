namespace Models.DALTATOWebClients
{
    /// <summary>
    /// One setting key (AppSettings) and, when read for a branch, that branch's value.
    /// </summary>
    public class AppSettingModel
    {
        public int AppSettingId { get; set; }
        public string KeySetting { get; set; }
        public string KeyHint { get; set; }
        public string ValueSetting { get; set; }
    }
}
