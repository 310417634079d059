/*
 * Builds payroll figures for dashboard charts from per-year result tables whose name is ResultNet
 * followed by the year argument, so each requested year needs its own table. Four methods return
 * grouped rows as a DataTable through DapperDataLayer.QueryDataTable, and five return a single int
 * sum through Dapper's ExecuteScalar. Every query inner-joins Location and keeps only rows whose
 * location has Closed = 0. A locationCode of 0 drops the location filter, and a month of 0 or less
 * drops the period filter, except in GetNetSalaryPerMonth, where month is an upper bound. The
 * connection string comes from CommonFunctions.GetConnectionStringByConfig, and LanguageId picks
 * Arabic or English name columns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Dapper;
using BLL.Base;
using Models.Base;
using DAL.Base45;

namespace BLL.Dashboard.GoogleDashboard
{
    public class PayrollChartsRepository:BaseRepository
    {
        public PayrollChartsRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
        }

        /// <summary>
        /// Returns one row per location name with the summed NET and summed TotalSalary, taken from
        /// a single period when month is above 0, otherwise from the whole year.
        /// </summary>
        public DataTable GetLocationsSalaries(int year, int month)
        {
            // The chosen column is aliased as LocationName, so the output column name is the same
            // in both languages; the same column is used again in GROUP BY.
            string locationName = (this.LanguageId == Languages.Arabic) ? "LocationArabicName" : "LocationName";

            StringBuilder query = new StringBuilder();
            query.AppendLine(String.Format("SELECT rn.{0} AS LocationName,SUM(rn.NET),SUM(rn.TotalSalary) FROM ResultNet{1} rn ",locationName,year));
            query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
            query.AppendLine(" WHERE loc.Closed = 0 ");
            // A month of 0 or less adds no period filter, so all periods in the year table are
            // summed.
            if (month > 0)
            {
                query.AppendLine(String.Format(" AND rn.Period={0} ", month));
            }
            query.AppendLine("GROUP BY rn." + locationName);
            
            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Returns one row per period from 1 up to month with its summed NET, keyed by a year-month
        /// text that is also used for sorting.
        /// </summary>
        public DataTable GetNetSalaryPerMonth(byte locationCode, int year, int month)
        {

            StringBuilder query = new StringBuilder();
            // For Period 3, str gives a right-aligned text, ltrim leaves "3", prefixing "00" gives
            // "003" and right(…, 2) gives "03", so the key is the year followed by "-03". The
            // padding makes text order match period order, so "10" sorts after "09".
            query.AppendLine(String.Format("SELECT '{0}'+'-'+right('00'+ltrim(str(rn.Period)),2) AS YearMonth,SUM(rn.NET) FROM ResultNet{1} rn ", year, year));
            query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
            query.AppendLine(" WHERE loc.Closed = 0 ");
            // The month is a cumulative upper bound, not an equality: month 6 returns periods 1 to
            // 6, and a month of 0 matches only periods at or below 0.
            query.AppendLine(String.Format(" AND rn.Period<={0} ", month));
            // locationCode is a byte, so 0 means all open locations and 1 to 255 selects one
            // location.
            if (locationCode > 0)
            {
                query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
            }
            // The full expression is repeated because SQL Server does not accept a SELECT alias in
            // GROUP BY.
            query.AppendLine(String.Format(" GROUP BY '{0}'+'-'+right('00'+ltrim(str(rn.Period)),2) ", year));
            query.AppendLine(String.Format(" ORDER BY '{0}'+'-'+right('00'+ltrim(str(rn.Period)),2) ", year));
            
            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Groups summed NET by division name, additionally inner-joining Divisions so that rows
        /// from closed divisions are left out along with closed locations.
        /// </summary>
        public DataTable GetDivisionsNetSalaries(byte locationCode, int year, int month)
        {
            string divisionName = (this.LanguageId == Languages.Arabic) ? "DivisionArabicName" : "DivisionName";

            StringBuilder query = new StringBuilder();
            query.AppendLine(String.Format("SELECT rn.{0} AS DivisionName,SUM(rn.NET) FROM ResultNet{1} rn ", divisionName,year));
            query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
            query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = rn.DivisionCode ");
            query.AppendLine(" WHERE loc.Closed = 0 AND div.Closed = 0 ");
            if (locationCode > 0)
            {
                query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
            }
            if (month > 0)
            {
                query.AppendLine(String.Format(" AND rn.Period={0} ", month));
            }
            query.AppendLine("GROUP BY rn." + divisionName);

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }
        /// <summary>
        /// Same grouping and filters as GetLocationsSalaries, but returns only the summed NET per
        /// location.
        /// </summary>
        public DataTable GetLocationsNetSalaries(int year, int month)
        {
            string locationName = (this.LanguageId == Languages.Arabic) ? "LocationArabicName" : "LocationName";

            StringBuilder query = new StringBuilder();
            query.AppendLine(String.Format("SELECT rn.{0} AS LocationName,SUM(rn.NET) FROM ResultNet{1} rn ", locationName, year));
            query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
            query.AppendLine(" WHERE loc.Closed = 0 ");
            if (month > 0)
            {
                query.AppendLine(String.Format(" AND rn.Period={0} ", month));
            }
            query.AppendLine("GROUP BY rn." + locationName);

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Returns the summed TotalSalary under the location and month filters. Dapper's
        /// ExecuteScalar&lt;int&gt; turns a NULL SUM, such as when no rows match, into 0 and
        /// converts any other result to int.
        /// </summary>
        public int GetGrossSalaries(byte locationCode, int year, int month)
        {
            int result;
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine(String.Format("SELECT SUM(rn.TotalSalary) FROM ResultNet{0} rn ",  year));
                query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
                query.AppendLine(" WHERE loc.Closed = 0 ");
                if (locationCode > 0)
                {
                    query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
                }
                if (month > 0)
                {
                    query.AppendLine(String.Format(" AND rn.Period={0} ", month));
                }

                // Dapper opens the closed connection for this call, and the using block disposes
                // it afterwards.
                result = conn.ExecuteScalar<int>(query.ToString());
            }
            return result;
        }
        /// <summary>
        /// Same filters and scalar handling as GetGrossSalaries, summing the NET column instead.
        /// </summary>
        public int GetNetSalaries(byte locationCode, int year, int month)
        {
            int result;
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine(String.Format("SELECT SUM(rn.NET) FROM ResultNet{0} rn ",  year));
                query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
                query.AppendLine(" WHERE loc.Closed = 0 ");
                if (locationCode > 0)
                {
                    query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
                }
                if (month > 0)
                {
                    query.AppendLine(String.Format(" AND rn.Period={0} ", month));
                }

                result = conn.ExecuteScalar<int>(query.ToString());
            }
            return result;
        }
        public int GetTaxes(byte locationCode, int year, int month)
        {
            int result;
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                // The sum is multiplied by -1 in SQL, so a summed Taxes of -500 is returned as 500
                // and a positive sum comes back negative.
                query.AppendLine(String.Format("SELECT SUM(rn.Taxes)*-1 FROM ResultNet{0} rn ",  year));
                query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
                query.AppendLine(" WHERE loc.Closed = 0 ");
                if (locationCode > 0)
                {
                    query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
                }
                if (month > 0)
                {
                    query.AppendLine(String.Format(" AND rn.Period={0} ", month));
                }

                result = conn.ExecuteScalar<int>(query.ToString());
            }
            return result;
        }
        
        /// <summary>
        /// Sums BasicEmployeeShare under the same location and month filters.
        /// </summary>
        public int GetSocialInsuranceEmployee(byte locationCode, int year, int month)
        {
            int result;
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine(String.Format("SELECT SUM(rn.BasicEmployeeShare) FROM ResultNet{0} rn ",  year));
                query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
                query.AppendLine(" WHERE loc.Closed = 0 ");
                if (locationCode > 0)
                {
                    query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
                }
                if (month > 0)
                {
                    query.AppendLine(String.Format(" AND rn.Period={0} ", month));
                }

                result = conn.ExecuteScalar<int>(query.ToString());
            }
            return result;
        }
        /// <summary>
        /// Sums BasicCompanyShare under the same location and month filters.
        /// </summary>
        public int GetSocialInsuranceCompany(byte locationCode, int year,int month)
        {
            int result;
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine(String.Format("SELECT SUM(rn.BasicCompanyShare) FROM ResultNet{0} rn ", year));
                query.AppendLine("Inner Join [dbo].[Location] loc on rn.LocationCode = loc.LocationCode ");
                query.AppendLine(" WHERE loc.Closed = 0 ");
                if (locationCode > 0)
                {
                    query.AppendLine(String.Format(" AND rn.LocationCode={0} ", locationCode));
                }
                if (month > 0)
                {
                    query.AppendLine(String.Format(" AND rn.Period={0} ", month));
                }

                result = conn.ExecuteScalar<int>(query.ToString());
            }
            return result;
        }
    }
}
