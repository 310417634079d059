using Models.Base;

namespace Models.Housing
{
    /// <summary>
    /// A room of a housing building (StaffRoom): its capacity and how many employees live in it.
    /// </summary>
    public class StaffRoomModel : IAuditModel
    {
        public string RoomNumber { get; set; }

        public string BuildingCode { get; set; }

        public string BuildingName { get; set; }

        public int? RoomTypeCode { get; set; }

        public string RoomTypeName { get; set; }

        public int Capacity { get; set; }

        public int OccupiedPlaces { get; set; }

        public int AvailablePlaces => Capacity - OccupiedPlaces;
    }
}
