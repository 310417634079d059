/*
 * Contract for the housing look-up lists; the members ending in WithCode or WithCodes return
 * lookup lists whose display names begin with the item's code.
 */
using System.Collections.Generic;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Services
{
    public interface IHousingLookupService
    {
        List<LookupModel> GetHousingTypes();

        /// <summary>
        /// The housing types, each name led by its code.
        /// </summary>
        List<LookupModel> GetHousingTypesWithCodes();

        List<LookupModel> GetHousingBuildings();

        List<LookupModel> GetHousingBuildingsWithCodes();

        List<StaffRoomModel> GetStaffRooms(string buildingCode, string roomNumber);

        List<LookupModel> GetStaffRoomsWithCode();

        List<LookupModel> GetStaffRoomsTypesWithCode();
    }
}
