using System.Collections.Generic;
using Models.Base;
using Models.Housing;

namespace BLL.Housing.Repositories
{
    /// <summary>
    /// The employees' places in the staff rooms (HousingTransaction).
    /// </summary>
    public interface IHousingTransactionRepository
    {
        List<HousingTransactionModel> GetAll(HousingTransactionModel search, Languages language);

        HousingTransactionModel GetById(int serial, Languages language);

        /// <summary>
        /// Whether the employee has a place in a room other than the one of the transaction given.
        /// </summary>
        bool IsEmployeeHoused(int employeeCode, int? exceptSerial);

        /// <summary>
        /// The room's capacity less the employees housed in it, not counting the transaction given.
        /// </summary>
        int GetNumberOfAvailablePlaces(string roomNumber, int? exceptSerial);

        /// <summary>
        /// Adds or updates the transaction; the serial is set when the unit of work commits.
        /// </summary>
        void Save(HousingTransactionModel model);

        /// <summary>
        /// The serial of the last transaction saved, once committed.
        /// </summary>
        int SavedSerial { get; }

        void Remove(int serial);
    }
}
