namespace DAL.Housing
{
    using System;

    /// <summary>
    /// A building of staff rooms.
    /// </summary>
    public partial class HousingBuilding
    {
        public string BuildingCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
