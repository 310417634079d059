using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL.Base;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard.Resources;

namespace BLL.ConsolidatedDashboard.Personnel
{
    /// <summary>
    /// Look-up lists of the consolidated dashboard's filters: the central (group-wide) units, vacation
    /// types, levels, contracts and salary bases that every branch maps its own codes to (column
    /// CentralCode of its tables), read from the current branch database.
    /// </summary>
    public class LookupRepository : BaseRepository
    {
        public LookupRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
        }

        public List<LookupModel> GetCentralDivisions()
        {
            return GetCentralTextCodes("DivisionCode", "[dbo].[CentralDivisions]");
        }

        public List<LookupModel> GetCentralDepartments()
        {
            return GetCentralTextCodes("DepartmentCode", "[dbo].[CentralDepartments]");
        }

        public List<LookupModel> GetCentralSections()
        {
            return GetCentralTextCodes("SectionCode", "[dbo].[CentralSections]");
        }

        public List<LookupModel> GetCentralPositions()
        {
            return GetCentralTextCodes("PositionCode", "[dbo].[CentralPositions]");
        }

        public List<LookupModel> GetCentralVacationType()
        {
            return GetCentralNumberCodes("VacationCode", "[dbo].[CentralVacationType]");
        }

        public List<LookupModel> GetCentralLevels()
        {
            return GetCentralNumberCodes("LevelCode", "[dbo].[CentralLevels]");
        }

        public List<LookupModel> GetCentralContracts()
        {
            return GetCentralNumberCodes("ContractCode", "[dbo].[CentralContract]");
        }

        public List<LookupModel> GetCentralSalaryBasis()
        {
            return GetCentralNumberCodes("BandCode", "[dbo].[CentralBasis]");
        }

        /// <summary>
        /// What a monthly effect type relates to (its RelatedRequestId): 1 requests and working
        /// hours, 2 working hours only, 3 requests only.
        /// </summary>
        public List<LookupModel> GetRelatedRequestId()
        {
            return new List<LookupModel>
            {
                new LookupModel { LookupCode = 1, LookupName = DashboardRes.RelatedRequestBoth },
                new LookupModel { LookupCode = 2, LookupName = DashboardRes.RelatedRequestWorkingHours },
                new LookupModel { LookupCode = 3, LookupName = DashboardRes.RelatedRequestRequests }
            };
        }

        /// <summary>
        /// Units whose codes are text; the code comes back in LookUpCodeStr.
        /// </summary>
        private List<LookupModel> GetCentralTextCodes(string codeColumn, string table)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                return db.Query<LookupModel>($"SELECT CAST({codeColumn} AS nvarchar(50)) AS LookUpCodeStr, case when @langCode = 1 then Arabic_Name else Name end AS LookupName FROM {table} ORDER BY {codeColumn}",
                    new { langCode = (int)LanguageId }).ToList();
            }
        }

        private List<LookupModel> GetCentralNumberCodes(string codeColumn, string table)
        {
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                return db.Query<LookupModel>($"SELECT {codeColumn} AS LookupCode, case when @langCode = 1 then Arabic_Name else Name end AS LookupName FROM {table} ORDER BY {codeColumn}",
                    new { langCode = (int)LanguageId }).ToList();
            }
        }
    }
}
