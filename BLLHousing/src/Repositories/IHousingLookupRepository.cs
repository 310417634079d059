using System.Collections.Generic;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Repositories
{
    /// <summary>
    /// The housing look-ups: housing types, buildings, rooms and room types.
    /// </summary>
    public interface IHousingLookupRepository
    {
        List<LookupModel> GetHousingTypes();

        List<LookupModel> GetHousingBuildings();

        List<LookupModel> GetStaffRoomTypes();

        /// <summary>
        /// The rooms, of one building and/or one room number when given, with their occupied places.
        /// </summary>
        List<StaffRoomModel> GetStaffRooms(string buildingCode, string roomNumber);
    }
}
