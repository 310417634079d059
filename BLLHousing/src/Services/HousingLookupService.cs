/*
 * Hands the repository's housing look-ups to callers, either as the repository returns them or
 * with each display name led by its code.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Housing.Repositories;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Services
{
    public class HousingLookupService : IHousingLookupService
    {
        private readonly IHousingLookupRepository _repository;

        public HousingLookupService(IHousingLookupRepository repository)
        {
            _repository = repository;
        }

        public List<LookupModel> GetHousingTypes()
        {
            return _repository.GetHousingTypes();
        }

        public List<LookupModel> GetHousingTypesWithCodes()
        {
            return WithCodes(_repository.GetHousingTypes());
        }

        public List<LookupModel> GetHousingBuildings()
        {
            return _repository.GetHousingBuildings();
        }

        public List<LookupModel> GetHousingBuildingsWithCodes()
        {
            return WithCodes(_repository.GetHousingBuildings());
        }

        public List<StaffRoomModel> GetStaffRooms(string buildingCode, string roomNumber)
        {
            return _repository.GetStaffRooms(buildingCode, roomNumber);
        }

        /// <summary>
        /// Returns all rooms, with no building or room filter. The room number becomes the string
        /// code, and the name is the room number plus the building name in both languages, since
        /// only BuildingName is read.
        /// </summary>
        public List<LookupModel> GetStaffRoomsWithCode()
        {
            return _repository.GetStaffRooms(null, null)
                .Select(p => new LookupModel { LookUpCodeStr = p.RoomNumber, LookupName = p.RoomNumber + " - " + p.BuildingName, LookupNameAr = p.RoomNumber + " - " + p.BuildingName })
                .ToList();
        }

        public List<LookupModel> GetStaffRoomsTypesWithCode()
        {
            return WithCodes(_repository.GetStaffRoomTypes());
        }

        /// <summary>
        /// Changes the items in place and returns the same list.
        /// </summary>
        private static List<LookupModel> WithCodes(List<LookupModel> items)
        {
            foreach (var item in items)
            {
                // The string code wins when it is set; otherwise the numeric code is used, so code
                // 4 with the name Villa becomes 4 - Villa.
                var code = item.LookUpCodeStr ?? item.LookupCode.ToString();
                item.LookupName = code + " - " + item.LookupName;
                item.LookupNameAr = code + " - " + item.LookupNameAr;
            }
            return items;
        }
    }
}
