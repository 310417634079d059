namespace DAL.Housing
{
    using System;

    /// <summary>
    /// A room of a housing building and the number of employees it takes.
    /// </summary>
    public partial class StaffRoom
    {
        public string RoomNumber { get; set; }
        public string BuildingCode { get; set; }
        public int? RoomTypeCode { get; set; }
        public int Capacity { get; set; }
    }
}
