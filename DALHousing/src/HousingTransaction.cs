namespace DAL.Housing
{
    using System;

    /// <summary>
    /// An employee's place in a staff room, from the housing date.
    /// </summary>
    public partial class HousingTransaction
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public string RoomNumber { get; set; }
        public int? HousingTypeCode { get; set; }
        public string Position { get; set; }
        public System.DateTime? HousingDate { get; set; }
    }
}
