namespace Models.Base
{
    /// <summary>
    /// A work location with the file name of its logo ("{LocationCode}_Logo.png").
    /// </summary>
    public class LocationModel
    {
        public byte LocationCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public string LocationLogo { get; set; }
    }
}
