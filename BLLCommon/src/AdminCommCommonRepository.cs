using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// What the common layer reads of the administrative communication's authorities (AC_Authority),
    /// and the clearing of its transactions.
    /// </summary>
    public class AdminCommCommonRepository : BaseRepository
    {
        public AdminCommCommonRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The authority of the kind (1 CEO, 2 audit committee) at the location; 0 when there is none.
        /// </summary>
        public int GetAuthorityByLocationAndKind(byte locationCode, int authorityKind)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT TOP 1 [AuthorityCode] FROM [dbo].[AC_Authority] WHERE [LocationCode] = @LocationCode AND [AuthorityKind] = @AuthorityKind ORDER BY [AuthorityCode]",
                    new Dictionary<string, object> { { "LocationCode", locationCode }, { "AuthorityKind", authorityKind } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Removes every transaction with its authorities, and the employees' transactions (a reboot of
        /// the module); OperationResult holds the rows removed.
        /// </summary>
        public void DeleteAllTransactions()
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[AC_TransactionAuthority]")
                              + DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[AC_EmpTransaction]")
                              + DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[AC_Transaction]");
        }
    }
}
