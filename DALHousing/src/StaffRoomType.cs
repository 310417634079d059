namespace DAL.Housing
{
    using System;

    /// <summary>
    /// A kind of staff room.
    /// </summary>
    public partial class StaffRoomType
    {
        public int RoomTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
