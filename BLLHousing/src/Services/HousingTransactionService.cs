/*
 * Checks a housing transaction before saving it through the repository and committing the unit of
 * work. The outcome is recorded in OperationResult, which callers read after Save or Remove.
 */
using System.Collections.Generic;
using BLL.Housing.Repositories;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Services
{
    /// <summary>
    /// Houses employees in staff rooms: an employee has one room at a time, and a room takes no
    /// more employees than its capacity.
    /// </summary>
    public class HousingTransactionService : IHousingTransactionService
    {
        private readonly IHousingUoW _uow;
        private readonly IHousingTransactionRepository _repository;

        public HousingTransactionService(IHousingUoW uow, IHousingTransactionRepository repository)
        {
            _uow = uow;
            _repository = repository;
        }

        public int OperationResult { get; private set; }

        public List<HousingTransactionModel> GetAll(HousingTransactionModel search, Languages language)
        {
            return _repository.GetAll(search, language);
        }

        public HousingTransactionModel GetById(int serial, Languages language)
        {
            return _repository.GetById(serial, language);
        }

        public HousingTransactionModel GetById(HousingTransactionModel model, Languages language)
        {
            return _repository.GetById(model.Serial.GetValueOrDefault(), language);
        }

        public int GetNumberOfAvailablePlacesOfRoom(string roomNumber)
        {
            return _repository.GetNumberOfAvailablePlaces(roomNumber, null);
        }

        public void Save(HousingTransactionModel model)
        {
            // The employee check comes before the room check, so an employee who already has a
            // room gets -2 even if the room is full. A missing or non-positive employee code skips
            // the check. Passing the model's own serial lets an edit keep its current room.
            if (model.EmployeeCode.GetValueOrDefault() > 0 && _repository.IsEmployeeHoused(model.EmployeeCode.Value, model.Serial))
            {
                OperationResult = -2;
                return;
            }
            // The transaction's own serial is left out of the count. In a room of capacity 2
            // holding this transaction and one other, one place remains, so the edit passes.
            if (_repository.GetNumberOfAvailablePlaces(model.RoomNumber, model.Serial) <= 0)
            {
                OperationResult = -1;
                return;
            }
            _repository.Save(model);
            _uow.Commit();
            OperationResult = _repository.SavedSerial;
            model.Serial = OperationResult;
        }

        public void Remove(int serial)
        {
            _repository.Remove(serial);
            OperationResult = _uow.Commit();
        }
    }
}
