/*
 * Reads and stages changes to housing transactions, the rows that place an employee in a room with
 * a housing type, position and date, through the HousingEntities context it is given. Reads go
 * through Query, which left-joins each transaction to its employee, room and housing type. Query
 * also picks Arabic or other names by language; GetAll filters and sorts its result, and GetById
 * picks one row from it. IsEmployeeHoused and GetNumberOfAvailablePlaces can leave out the row
 * being edited. Save and Remove only change the context, and nothing reaches the database until
 * SaveChanges is called on it.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BLL.Housing.Repositories;
using Models.Base;
using Models.Housing;

namespace DAL.Housing.Repositories
{
    public class HousingTransactionRepository : IHousingTransactionRepository
    {
        private readonly HousingEntities _context;
        /// <summary>
        /// The entity from the last Save call, replaced on each call and null until Save runs.
        /// </summary>
        private HousingTransaction _saved;

        public HousingTransactionRepository(HousingEntities context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns 0 when Save has not been called on this instance.
        /// </summary>
        public int SavedSerial => _saved?.Serial ?? 0;

        public List<HousingTransactionModel> GetAll(HousingTransactionModel search, Languages language)
        {
            var query = Query(language);
            // Each filter applies only when its search field is set; with none set, every
            // transaction is returned.
            if (search.EmployeeCode.HasValue)
                query = query.Where(p => p.EmployeeCode == search.EmployeeCode);
            if (!string.IsNullOrEmpty(search.RoomNumber))
                query = query.Where(p => p.RoomNumber == search.RoomNumber);
            if (!string.IsNullOrEmpty(search.SectionCode))
            {
                // Section codes come comma-separated: "A, B" becomes A and B after trimming, and a
                // row whose employee is in either section matches.
                var sections = search.SectionCode.Split(',').Select(p => p.Trim()).ToList();
                query = query.Where(p => sections.Contains(p.SectionCode));
            }
            // Sorted by room, then by employee code within a room.
            return query.OrderBy(p => p.RoomNumber).ThenBy(p => p.EmployeeCode).ToList();
        }

        public HousingTransactionModel GetById(int serial, Languages language)
        {
            // Returns null when no transaction has this serial.
            return Query(language).FirstOrDefault(p => p.Serial == serial);
        }

        public bool IsEmployeeHoused(int employeeCode, int? exceptSerial)
        {
            // exceptSerial leaves the edited row out of the check; null becomes 0, so only a row
            // with Serial 0 would be skipped.
            return _context.HousingTransaction.Any(p => p.EmployeeCode == employeeCode && p.Serial != (exceptSerial ?? 0));
        }

        public int GetNumberOfAvailablePlaces(string roomNumber, int? exceptSerial)
        {
            // A room with no StaffRoom row counts as capacity 0.
            var capacity = _context.StaffRoom.Where(p => p.RoomNumber == roomNumber).Select(p => (int?)p.Capacity).FirstOrDefault() ?? 0;
            var occupied = _context.HousingTransaction.Count(p => p.RoomNumber == roomNumber && p.Serial != (exceptSerial ?? 0));
            // Example: capacity 4, with three other rows in the room and the edited row left out,
            // gives 1. An unknown room with two rows gives 0 - 2 = -2, so the result can be
            // negative.
            return capacity - occupied;
        }

        public void Save(HousingTransactionModel model)
        {
            // A null Serial, or one with no matching row, adds a new entity; the given Serial is
            // not copied onto it.
            var entity = model.Serial.HasValue ? _context.HousingTransaction.Find(model.Serial.Value) : null;
            if (entity == null)
            {
                entity = new HousingTransaction();
                _context.HousingTransaction.Add(entity);
            }
            // A null EmployeeCode is stored as 0.
            entity.EmployeeCode = model.EmployeeCode.GetValueOrDefault();
            entity.RoomNumber = model.RoomNumber;
            entity.HousingTypeCode = model.HousingTypeCode;
            entity.Position = model.Position;
            entity.HousingDate = model.HousingDate;
            // Kept so that SavedSerial can report this entity's Serial.
            _saved = entity;
        }

        public void Remove(int serial)
        {
            var entity = _context.HousingTransaction.Find(serial);
            // An unknown serial is ignored and nothing is removed.
            if (entity != null)
                _context.HousingTransaction.Remove(entity);
        }

        private IQueryable<HousingTransactionModel> Query(Languages language)
        {
            // Arabic names are used only for Languages.Arabic; every other language gets Name.
            var arabic = language == Languages.Arabic;
            // The left joins keep a transaction whose employee, room or type row is missing, and
            // that row's fields come back null.
            return from transaction in _context.HousingTransaction.AsNoTracking()
                   join employee in _context.Employees on transaction.EmployeeCode equals employee.EmployeeCode into employees
                   from employee in employees.DefaultIfEmpty()
                   join room in _context.StaffRoom on transaction.RoomNumber equals room.RoomNumber into rooms
                   from room in rooms.DefaultIfEmpty()
                   join type in _context.HousingType on transaction.HousingTypeCode equals type.HousingTypeCode into types
                   from type in types.DefaultIfEmpty()
                   select new HousingTransactionModel
                   {
                       Serial = transaction.Serial,
                       EmployeeCode = transaction.EmployeeCode,
                       EmployeeName = arabic ? employee.Arabic_Name : employee.Name,
                       SectionCode = employee.SectionCode,
                       RoomNumber = transaction.RoomNumber,
                       BuildingCode = room.BuildingCode,
                       HousingTypeCode = transaction.HousingTypeCode,
                       HousingTypeName = arabic ? type.Arabic_Name : type.Name,
                       Position = transaction.Position,
                       HousingDate = transaction.HousingDate
                   };
        }
    }
}
