using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// Clears the data the branch keeps for the modules served through the REST back ends (the
    /// inventory's stores and items, the budget), as a system reboot asks.
    /// </summary>
    public class RebootApiDatatRepository : BaseRepository
    {
        public RebootApiDatatRepository(string connectionString)
            : base(connectionString, Languages.Arabic)
        {
        }

        /// <summary>
        /// Removes the stores' items, the item units, the items and the stores; returns the rows removed.
        /// </summary>
        public int DeleteApiInventoryData()
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[INV_StoreItemsData]")
                              + DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[INV_ItemUnits]")
                              + DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[INV_Items]")
                              + DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[INV_Stores]");
            return OperationResult;
        }

        /// <summary>
        /// Removes the budget rows; returns the rows removed.
        /// </summary>
        public int DeleteApiBudgetData()
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Budget]");
            return OperationResult;
        }
    }
}
