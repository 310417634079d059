/*
 * Reads inventory activity for a dashboard from the Inv schema for a date range taken from a
 * DashboardModelSearch. One query counts store transactions per transaction type for a summary
 * chart. A second query lists the individual transactions of one chosen type, each with its store,
 * optional supplier and a total value summed from its detail lines. Both open their own
 * SqlConnection from the base class ConnectionString and map rows through Dapper. Names come out
 * in Arabic when LanguageId converts to 1, and in the other language otherwise.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.ERP.INV;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Inventory
{
    public class InventoryDashboardRepository : BaseRepository
    {
        #region Construct  
        public InventoryDashboardRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }
        #endregion

        #region Methodes
        /// <summary>
        /// Gets one row per transaction type that has transactions in the range, holding the type
        /// code, localized name, colour and the number of master rows of that type.
        /// </summary>
        public List<ActivityStoreSearchModel> GetStoreTransaction(DashboardModelSearch search)
        {
            List<ActivityStoreSearchModel> ResultList = new List<ActivityStoreSearchModel>();

            using (IDbConnection _dbContext = new SqlConnection(ConnectionString))
            {
                var _query = new StringBuilder();

                _query.AppendLine("SELECT");

                // The @langcode switch is repeated in each query: 1 selects Arabic_Name, any other
                // value selects Name.
                _query.AppendLine("masterstore.TransactionTypeCode   ,case when @langcode  = 1 then typeStore.Arabic_Name else typeStore.Name end as TransactionTypeName,");
                _query.AppendLine("typeStore.Color, Count(typeStore.TransactionTypeCode)as TypeStoreCount");
                _query.AppendLine("FROM Inv.StoreTransactionMaster masterstore Inner Join  Inv.TransactionType typeStore ");
                _query.AppendLine("ON  typeStore.TransactionTypeCode=masterstore.TransactionTypeCode ");
                // Both bounds are inclusive, so a transaction dated exactly on ToDate is counted.
                _query.AppendLine("WHERE  masterstore.TransactionDate >= @fromDate AND masterstore.TransactionDate <= @toDate");
                // Every non-aggregated selected column must appear here. Both name columns are
                // grouped because either may be chosen at run time.
                _query.AppendLine("GROUP BY masterstore.TransactionTypeCode,typeStore.Arabic_Name,typeStore.Name,typeStore.Color");

                ResultList = _dbContext.Query<ActivityStoreSearchModel>(_query.ToString(),
                new
                {
                    langcode = (int)LanguageId,
                    fromDate = search.FromDate,
                    toDate = search.ToDate
                }).ToList();
            }

            return ResultList;
        }
        /// <summary>
        /// Lists the transactions of search.TransactionTypeCode within the date range, one row per
        /// master transaction, with its total value.
        /// </summary>
        public List<StoreTransactionMasterModel> GetStoreTransactionDitalis(DashboardModelSearch search)
        {
            List<StoreTransactionMasterModel> ResultList = new List<StoreTransactionMasterModel>();

            using (IDbConnection _dbContext = new SqlConnection(ConnectionString))
            {
                StringBuilder _query = new StringBuilder();
                _query.AppendLine("SELECT");
                _query.AppendLine("masterstore.StoreTransactionMasterSerial,masterstore.TransactionDate,masterstore.AccountCode,masterstore.DocumentNo,");
                _query.AppendLine("case when @langcode  = 1 then typeStore.Arabic_Name else typeStore.Name end as TransactionTypeName,");
                _query.AppendLine("case when @langcode  = 1 then Store.Arabic_Name else Store.Name end as StoreName ,");
                _query.AppendLine("case when @langcode  = 1 then Supplier.Arabic_Name else Supplier.Name end as SupplierName,");
                // TotalPrice adds quantity times unit price over the joined detail rows, e.g.
                // lines of 2 × 10 and 3 × 5 give 35.
                _query.AppendLine("Sum(transactionDetail.Quantity * transactionDetail.UnitPrice) as TotalPrice");
                _query.AppendLine("from  Inv.StoreTransactionMaster  masterstore");
                _query.AppendLine("inner Join  Inv.TransactionType typeStore ON  typeStore.TransactionTypeCode=masterstore.TransactionTypeCode ");
                _query.AppendLine("inner Join  Inv.Store Store ON  Store.StoreCode=masterstore.TransactionStoreCode ");
                // Left join so a transaction without a supplier still appears, with a null
                // SupplierName.
                _query.AppendLine("LEFT Join  Inv.Supplier Supplier ON  Supplier.SupplierCode=masterstore.SupplierCode ");
                // Inner join, so a master with no detail rows drops out of the result.
                _query.AppendLine("inner Join  Inv.StoreTransactionDetail transactionDetail ON  transactionDetail.StoreTransactionMasterCode=masterstore.StoreTransactionMasterCode  ");
                _query.AppendLine("where masterstore.TransactionDate >= @fromDate AND masterstore.TransactionDate <= @toDate AND masterstore.TransactionTypeCode=@transactionTypeCode");
                // For type codes 4 and 5 only detail lines with Indicator = 1 count toward the
                // total. A transaction with no such line is left out.
                if (search.TransactionTypeCode == 4 || search.TransactionTypeCode == 5)
                {
                    _query.AppendLine("AND transactionDetail.Indicator=1");
                }
                // Grouping by the master columns and every name column keeps one row per
                // transaction while the details are summed.
                _query.AppendLine("group By masterstore.StoreTransactionMasterSerial,masterstore.TransactionDate,masterstore.AccountCode,masterstore.DocumentNo,");
                _query.AppendLine("typeStore.Arabic_Name , typeStore.Name,Store.Arabic_Name , Store.Name,Supplier.Arabic_Name , Supplier.Name");


                ResultList = _dbContext.Query<StoreTransactionMasterModel>(_query.ToString(),
                new
                {
                    langcode = (int)LanguageId,
                    fromDate = search.FromDate,
                    toDate = search.ToDate,
                    transactionTypeCode = search.TransactionTypeCode
                }).ToList();
            }
            return ResultList;
        }
        #endregion
    }
}
