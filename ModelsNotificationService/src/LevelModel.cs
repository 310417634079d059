namespace Models.NotificationService
{
    /// <summary>
    /// A job level.
    /// </summary>
    public class LevelModel
    {
        public byte LevelCode { get; set; }
        public string Name { get; set; }
    }
}
