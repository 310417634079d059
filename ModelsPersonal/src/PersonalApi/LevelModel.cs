namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// A job level as the personnel API returns it on a promotion's old and new level.
    /// </summary>
    public class LevelModel
    {
        public int LevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
