/*
 * Builds lookup lists and the staff-room listing from HousingEntities for the housing screens.
 * Every query uses AsNoTracking, so the entities read are not tracked by the context and a later
 * SaveChanges does not touch them. Each lookup maps rows onto LookupModel with English and Arabic
 * names, sorted by code. GetStaffRooms filters rooms, left-joins building and room type, and
 * counts the transactions of each room.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Housing.Repositories;
using Models.Base;
using Models.Housing;

namespace DAL.Housing.Repositories
{
    public class HousingLookupRepository : IHousingLookupRepository
    {
        private readonly HousingEntities _context;

        public HousingLookupRepository(HousingEntities context)
        {
            _context = context;
        }

        public List<LookupModel> GetHousingTypes()
        {
            return _context.HousingType.AsNoTracking().OrderBy(p => p.HousingTypeCode)
                .Select(p => new LookupModel { LookupCode = p.HousingTypeCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name })
                .ToList();
        }

        public List<LookupModel> GetHousingBuildings()
        {
            // Building codes are strings, so they go into LookUpCodeStr and sort as text; for
            // example, "10" comes before "9".
            return _context.HousingBuilding.AsNoTracking().OrderBy(p => p.BuildingCode)
                .Select(p => new LookupModel { LookUpCodeStr = p.BuildingCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name })
                .ToList();
        }

        public List<LookupModel> GetStaffRoomTypes()
        {
            return _context.StaffRoomType.AsNoTracking().OrderBy(p => p.RoomTypeCode)
                .Select(p => new LookupModel { LookupCode = p.RoomTypeCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name })
                .ToList();
        }

        public List<StaffRoomModel> GetStaffRooms(string buildingCode, string roomNumber)
        {
            IQueryable<StaffRoom> rooms = _context.StaffRoom.AsNoTracking();
            // A null or empty filter is skipped, so passing both empty returns every room.
            if (!string.IsNullOrEmpty(buildingCode))
                rooms = rooms.Where(p => p.BuildingCode == buildingCode);
            if (!string.IsNullOrEmpty(roomNumber))
                rooms = rooms.Where(p => p.RoomNumber == roomNumber);

            // The left joins keep a room whose building or room type has no match; its
            // BuildingName or RoomTypeName then comes back null.
            return (from room in rooms
                    join building in _context.HousingBuilding on room.BuildingCode equals building.BuildingCode into buildings
                    from building in buildings.DefaultIfEmpty()
                    join type in _context.StaffRoomType on room.RoomTypeCode equals type.RoomTypeCode into types
                    from type in types.DefaultIfEmpty()
                    orderby room.BuildingCode, room.RoomNumber
                    select new StaffRoomModel
                    {
                        RoomNumber = room.RoomNumber,
                        BuildingCode = room.BuildingCode,
                        BuildingName = building.Name,
                        RoomTypeCode = room.RoomTypeCode,
                        RoomTypeName = type.Name,
                        Capacity = room.Capacity,
                        OccupiedPlaces = _context.HousingTransaction.Count(t => t.RoomNumber == room.RoomNumber)
                    }).ToList();
        }
    }
}
