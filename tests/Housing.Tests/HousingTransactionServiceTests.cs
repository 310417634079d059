/*
 * Tests HousingTransactionService against Rooms, a single in-memory object passed as both the
 * repository and the unit of work, so the checks and the saves share one Saved list. The tests
 * expect OperationResult to hold the saved serial on success, -2 when the employee already has a
 * room and -1 when the room is full. Resaving a row under its own serial must leave that row out
 * of both checks.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Housing;
using BLL.Housing.Repositories;
using BLL.Housing.Services;
using Models.Base;
using Models.Housing;
using Xunit;

namespace Housing.Tests
{
    /// <summary>
    /// An employee has one room at a time and a room takes no more employees than its capacity.
    /// </summary>
    public class HousingTransactionServiceTests
    {
        /// <summary>
        /// xUnit creates a new test class instance for each test, so each test starts with an empty
        /// list.
        /// </summary>
        private readonly Rooms _rooms = new Rooms();

        private HousingTransactionService Service() => new HousingTransactionService(_rooms, _rooms);

        [Fact]
        public void Save_HousesEmployeeInRoomWithPlace()
        {
            var model = new HousingTransactionModel { EmployeeCode = 7, RoomNumber = "A1" };

            var service = Service();
            service.Save(model);

            // Commit numbers the new row Saved.Count + 1 = 1, and that serial must be both the
            // result and the model's Serial.
            Assert.True(service.OperationResult > 0);
            Assert.Equal(service.OperationResult, model.Serial);
            Assert.Single(_rooms.Saved, p => p.EmployeeCode == 7);
        }

        [Fact]
        public void Save_RefusesEmployeeWhoHasARoom()
        {
            // Employee 7 already holds serial 1; the new model has no serial, so IsEmployeeHoused
            // compares against 0 and finds that row.
            _rooms.Saved.Add(new HousingTransactionModel { Serial = 1, EmployeeCode = 7, RoomNumber = "B1" });

            var service = Service();
            service.Save(new HousingTransactionModel { EmployeeCode = 7, RoomNumber = "A1" });

            Assert.Equal(-2, service.OperationResult);
            Assert.Single(_rooms.Saved);
        }

        [Fact]
        public void Save_RefusesFullRoom_ButLetsItsOwnEmployeeStay()
        {
            // Both places of room A1 are taken, so a newcomer finds 2 - 2 = 0 places left.
            _rooms.Saved.Add(new HousingTransactionModel { Serial = 1, EmployeeCode = 1, RoomNumber = "A1" });
            _rooms.Saved.Add(new HousingTransactionModel { Serial = 2, EmployeeCode = 2, RoomNumber = "A1" });

            var service = Service();
            service.Save(new HousingTransactionModel { EmployeeCode = 3, RoomNumber = "A1" });
            Assert.Equal(-1, service.OperationResult);

            // Resaving serial 2 leaves its own row out: 2 - 1 = 1 place, and employee 2 is not
            // counted as housed elsewhere.
            service.Save(new HousingTransactionModel { Serial = 2, EmployeeCode = 2, RoomNumber = "A1" });
            Assert.Equal(2, service.OperationResult);
        }

        /// <summary>
        /// Rooms of two places each, kept in memory.
        /// </summary>
        private class Rooms : IHousingTransactionRepository, IHousingUoW
        {
            /// <summary>
            /// The committed rows; the capacity of two per room is fixed in
            /// GetNumberOfAvailablePlaces.
            /// </summary>
            public readonly List<HousingTransactionModel> Saved = new List<HousingTransactionModel>();
            private HousingTransactionModel _pending;

            public int SavedSerial { get; private set; }

            /// <summary>
            /// A null serial becomes 0, which none of the rows these tests commit carries, so every
            /// row counts.
            /// </summary>
            public bool IsEmployeeHoused(int employeeCode, int? exceptSerial) =>
                Saved.Any(p => p.EmployeeCode == employeeCode && p.Serial != (exceptSerial ?? 0));

            public int GetNumberOfAvailablePlaces(string roomNumber, int? exceptSerial) =>
                2 - Saved.Count(p => p.RoomNumber == roomNumber && p.Serial != (exceptSerial ?? 0));

            /// <summary>
            /// Only staged; the checks don't see the model until Commit.
            /// </summary>
            public void Save(HousingTransactionModel model) => _pending = model;

            public int Commit()
            {
                // A row with the same serial is replaced, so an edit keeps its serial; a new model
                // with a null serial matches no stored row and gets Count + 1.
                Saved.RemoveAll(p => p.Serial == _pending.Serial);
                _pending.Serial = _pending.Serial ?? Saved.Count + 1;
                Saved.Add(_pending);
                // Commit returns 1 whatever it did; the serial comes out through SavedSerial.
                SavedSerial = _pending.Serial.Value;
                return 1;
            }

            public List<HousingTransactionModel> GetAll(HousingTransactionModel search, Languages language) => Saved;

            public HousingTransactionModel GetById(int serial, Languages language) => Saved.FirstOrDefault(p => p.Serial == serial);

            public void Remove(int serial) => Saved.RemoveAll(p => p.Serial == serial);
        }
    }
}
