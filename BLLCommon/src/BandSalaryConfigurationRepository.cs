using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Dapper;
using Models.Base;
using Models.Payroll.BasicData;

namespace BLL.Common
{
    /// <summary>
    /// The salary bands (Basis) as the band salary configuration screen lists and marks them: which
    /// bands the assignment request shows.
    /// </summary>
    public class BandSalaryConfigurationRepository : BaseRepository
    {
        public BandSalaryConfigurationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every band, in code order.
        /// </summary>
        public List<BasisModel> GetAll()
        {
            return GetAll(null);
        }

        /// <summary>
        /// The bands of this system effect (1 entitlements, -1 deductions; every band when none is given), in code order.
        /// </summary>
        public List<BasisModel> GetAll(int? systemEffect)
        {
            return DapperDataLayer.Query<BasisModel>(ConnectionString,
                "SELECT [BandCode], [Name], [Arabic_Name], [SystemEffect], [ShowInAssignmentRequest] FROM [dbo].[Basis] " +
                "WHERE (@SystemEffect IS NULL OR [SystemEffect] = @SystemEffect) ORDER BY [BandCode]",
                new Dictionary<string, object> { { "SystemEffect", systemEffect } }).ToList();
        }

        /// <summary>
        /// Stores whether each band of the list shows in the assignment request, all or none.
        /// </summary>
        public bool Edit(List<BasisModel> bands)
        {
            if (bands == null || bands.Count == 0)
                return false;
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    OperationResult = connection.Execute(
                        "UPDATE [dbo].[Basis] SET [ShowInAssignmentRequest] = @ShowInAssignmentRequest WHERE [BandCode] = @BandCode",
                        bands.Select(p => new { p.BandCode, p.ShowInAssignmentRequest }), transaction);
                    transaction.Commit();
                }
            }
            return OperationResult > 0;
        }
    }
}
