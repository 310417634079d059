using System.Collections.Generic;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Services
{
    public interface IHousingTransactionService
    {
        /// <summary>
        /// The result of the last Save or Remove: the serial or rows written when above 0, -1 when the
        /// room is full, -2 when the employee already has a room.
        /// </summary>
        int OperationResult { get; }

        List<HousingTransactionModel> GetAll(HousingTransactionModel search, Languages language);

        HousingTransactionModel GetById(int serial, Languages language);

        HousingTransactionModel GetById(HousingTransactionModel model, Languages language);

        int GetNumberOfAvailablePlacesOfRoom(string roomNumber);

        void Save(HousingTransactionModel model);

        void Remove(int serial);
    }
}
