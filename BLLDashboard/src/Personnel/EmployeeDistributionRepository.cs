/*
 * Builds the employee-distribution charts for the dashboard. These are head counts of active
 * employees grouped by location, division, department or section, limited to the employee codes
 * passed in as a comma-separated string. The first method picks the grouping level directly. The
 * overload moves one level down when drillDownFlag is 1 and otherwise moves back up, using code to
 * say which parent's children are counted. Both return ChartModel rows with a "code|name"
 * category, a FieldCode of 1 to 4 naming the level, and a random color.
 * GetEmployeeDistributionDetails lists the employees of one section at one location.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    /// <summary>
    /// Every method opens and disposes its own connection. The chart methods connect through
    /// CommonFunctions.GetConnectionStringByConfig(), and the detail method uses the constructor's
    /// ConnectionString.
    /// </summary>
    public class EmployeeDistributionRepository : BaseRepository
    {
        public EmployeeDistributionRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        #region Statistics RepositoryDashboard  GetEmployeeDistributionStatistics
        /// <param name="distributionLevel">
        /// 1-location
        /// 2- Division
        /// 3- Department
        /// 4- Section
        /// </param>
        public List<ChartModel> GetEmployeeDistributionStatistics(string empCodes, int distributionLevel, byte locationCode)
        {
            // Level 1 counts employees per location. Levels 2 and 3 count per division and per
            // department, and any value other than 1, 2 or 3 falls to the last branch and counts
            // per section.
            List<ChartModel> InforList = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();

                if (distributionLevel == 1)
                {
                    // At the location level an employee counts only if their location, division,
                    // department and section are all open. Every location is a candidate group, so
                    // locationCode plays no part here.
                    query.AppendLine("SELECT Count(emp.EmployeeCode) as count,Try_Cast(loc.LocationCode  AS varchar(max))  + '|' +");
                    query.AppendLine("case when @langCode = 1 then loc.Arabic_Name else loc.Name end as category, 1 as FieldCode, loc.LocationCode as categoryCode");
                    query.AppendLine("from [dbo].Location loc");
                    query.AppendLine("Inner Join [dbo].[Employees] emp on emp.LocationCode = loc.LocationCode");
                    query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = emp.DivisionCode");
                    query.AppendLine("Inner Join [dbo].[Departments] Dep on Dep.DepartmentCode = emp.DepartmentCode");
                    query.AppendLine("Inner Join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
                    query.AppendLine("where loc.Closed = 0 and div.Closed = 0 and Dep.Closed = 0 and sec.Closed = 0 and  emp.Active=1 ");
                    query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    query.AppendLine("group by loc.LocationCode, loc.Arabic_Name, loc.Name");
                }

                else if (distributionLevel == 2)
                {
                    // Keeps divisions that have no MandatoryLocation or whose MandatoryLocation
                    // equals locationCode; the employee's own LocationCode is not checked at this
                    // level.
                    query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DivisionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 2 as FieldCode, src.DivisionCode as categoryCode");
                    query.AppendLine("from [dbo].[Divisions] src");
                    query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode");
                    query.AppendLine("where src.Closed = 0 and (src.MandatoryLocation is null or src.MandatoryLocation = @locCode)");
                    query.AppendLine("and  emp.Active=1 ");
                    query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");
                }

                else if (distributionLevel == 3)
                {
                    // Departments are filtered through the MandatoryLocation of their division,
                    // which is reached by joining Divisions on src.DivisionCode.
                    query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DepartmentCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 3 as FieldCode, src.DepartmentCode as categoryCode");
                    query.AppendLine("from [dbo].[Departments] src");
                    query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DepartmentCode = src.DepartmentCode");
                    query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                    query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation = @locCode)");
                    query.AppendLine("and  emp.Active=1 ");
                    query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                }
                else
                {
                    // Sections reach their division through their department, so the same
                    // MandatoryLocation rule applies one level further down.
                    query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.SectionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 4 as FieldCode, src.SectionCode as categoryCode");
                    query.AppendLine("from [dbo].[Sections] src");
                    query.AppendLine("Inner Join [dbo].[Employees] emp on emp.SectionCode = src.SectionCode");
                    query.AppendLine("Inner Join [dbo].[Departments] dept on dept.DepartmentCode = src.DepartmentCode");
                    query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = dept.DivisionCode");
                    query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation = @locCode)");
                    query.AppendLine("and  emp.Active=1 ");
                    query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    query.AppendLine("group by src.SectionCode, src.Arabic_Name, src.Name");
                }



                // locationCode is always sent as @locCode, though only levels 2 to 4 refer to it.
                var infrL = db.Query<ChartModel>(query.ToString(), new { langCode = (int)base.LanguageId, locCode = locationCode, empCodes = empCodes }).ToList();
                // allEmpCount is the total head count across all groups. If the query returns no
                // rows, the loop does not run and an empty list is returned.
                var allEmpCount = infrL.Sum(p => p.count);
                var rand = new Random();
                foreach (var item in infrL)
                {
                    // value is set from count divided by allEmpCount, rounded to two decimals.
                    // Colors come from a new Random on each call, formatted as six hex digits
                    // after "#".
                    item.value = Math.Round((item.count / allEmpCount), 2);
                    item.color = string.Format("#{0:X6}", rand.Next(0x1000000));
                    InforList.Add(item);
                }
            }
            return InforList;

        }

        #endregion

        #region Statistics RepositoryDashboard  GetEmployeeDistributionStatistics
        /// <summary>
        /// In this overload fieldCode is the level to show next. With drillDownFlag 1, code is the
        /// parent item: a location for level 2, a division for level 3 and a department for level
        /// 4. With any other flag the chart moves up: level 3 takes a department code and shows its
        /// sibling departments, while levels 2 and 1 ignore code.
        /// </summary>
        public List<ChartModel> GetEmployeeDistributionStatistics(string empCodes, int distributionLevel, byte locationCode, int drillDownFlag, int fieldCode, string code)
        {
            List<ChartModel> InforList = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder query = new StringBuilder();
                #region if the level charts drill down
                if (drillDownFlag == 1)
                {
                    // Here the location filter uses @code, not @locCode, so in this branch code
                    // carries the location being opened.
                    if(fieldCode == 2)
                    {
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DivisionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 2 as FieldCode, src.DivisionCode as categoryCode");
                        query.AppendLine("from [dbo].[Divisions] src");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode");
                        query.AppendLine("where src.Closed = 0 and emp.LocationCode = @code");
                        query.AppendLine("and emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");

                    }
                    else if(fieldCode == 3)
                    {
                        // code is a division code here, and the departments are also limited to
                        // employees at locationCode.
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DepartmentCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 3 as FieldCode, src.DepartmentCode as categoryCode");
                        query.AppendLine("from [dbo].[Departments] src");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DepartmentCode = src.DepartmentCode");
                        query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                        query.AppendLine("where src.Closed = 0 and emp.LocationCode = @locCode and src.DivisionCode = @code");
                        query.AppendLine("and  emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                    }
                    else if(fieldCode == 4)
                    {
                        // code is a department code here, and the sections are limited to that
                        // department at locationCode.
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.SectionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 4 as FieldCode, src.SectionCode as categoryCode");
                        query.AppendLine("from [dbo].[Sections] src");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.SectionCode = src.SectionCode");
                        query.AppendLine("Inner Join [dbo].[Departments] dept on dept.DepartmentCode = src.DepartmentCode");
                        query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = dept.DivisionCode");
                        query.AppendLine("where src.Closed = 0 and emp.LocationCode = @locCode and src.DepartmentCode = @code");
                        query.AppendLine("and  emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by src.SectionCode, src.Arabic_Name, src.Name");
                    }
                }
                #endregion
                else
                {
                    #region Drill up  chart
                    // code arrives as a department code and is replaced by that department's
                    // DivisionCode, so the query lists every department of the same division. If
                    // the department is not found, FirstOrDefault gives null, and @code = NULL
                    // matches no rows.
                    if (fieldCode == 3)
                    {
                        code = db.Query<string>(" Select DivisionCode From [dbo].[Departments] where DepartmentCode = @code", new { code = code }).FirstOrDefault();
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DepartmentCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 3 as FieldCode, src.DepartmentCode as categoryCode");
                        query.AppendLine("from [dbo].[Departments] src");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DepartmentCode = src.DepartmentCode");
                        query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                        query.AppendLine("where src.Closed = 0 and emp.LocationCode = @locCode  and src.DivisionCode = @code");
                        query.AppendLine("and  emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                    }

                    else if (fieldCode == 2)
                    {
                        // Goes back up to the divisions at locationCode; code is not referenced in
                        // this query.
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count, src.DivisionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, 2 as FieldCode, src.DivisionCode as categoryCode");
                        query.AppendLine("from [dbo].[Divisions] src");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode");
                        query.AppendLine("where src.Closed = 0 and emp.LocationCode = @locCode");
                        query.AppendLine("and  emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");
                    }

                    else if (fieldCode == 1)
                    {
                        // Same query as level 1 of the other overload: all open locations, with no
                        // MandatoryLocation or locationCode filter.
                        query.AppendLine("SELECT Count(emp.EmployeeCode) as count,Try_Cast(loc.LocationCode  AS varchar(max))  + '|' +");
                        query.AppendLine("case when @langCode = 1 then loc.Arabic_Name else loc.Name end as category, 1 as FieldCode, loc.LocationCode as categoryCode");
                        query.AppendLine("from [dbo].Location loc");
                        query.AppendLine("Inner Join [dbo].[Employees] emp on emp.LocationCode = loc.LocationCode");
                        query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = emp.DivisionCode");
                        query.AppendLine("Inner Join [dbo].[Departments] Dep on Dep.DepartmentCode = emp.DepartmentCode");
                        query.AppendLine("Inner Join [dbo].[Sections] sec on sec.SectionCode = emp.SectionCode");
                        query.AppendLine("where loc.Closed = 0 and div.Closed = 0 and Dep.Closed = 0 and sec.Closed = 0 and  emp.Active=1 ");
                        query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        query.AppendLine("group by loc.LocationCode, loc.Arabic_Name, loc.Name");
                    }
                    #endregion

                }
                // All four parameters are always passed, whichever branch built the query.
                var infrL = db.Query<ChartModel>(query.ToString(), new { langCode = (int)base.LanguageId, locCode = locationCode, code = code, empCodes = empCodes }).ToList();
                var allEmpCount = infrL.Sum(p => p.count);
                var rand = new Random();
                foreach (var item in infrL)
                {
                    // value and color are set exactly as in the other overload: count divided by
                    // allEmpCount rounded to two places, and a random six-digit hex color.
                    item.value = Math.Round((item.count / allEmpCount), 2);
                    item.color = string.Format("#{0:X6}", rand.Next(0x1000000));
                    InforList.Add(item);
                }
            }
            return InforList;

        }
        #endregion



        #region Statistics RepositoryDashboard  GetEmployeeDistributionDetails

        /// <summary>
        /// Lists the code, name and Arabic name of the active employees in section sectionCode at
        /// location locCode, restricted to those in empCodes. The rows are mapped into
        /// ExpiryNotificationModel by column name.
        /// </summary>
        public List<ExpiryNotificationModel> GetEmployeeDistributionDetails(string empCodes, int locCode, string sectionCode)
        {
            List<ExpiryNotificationModel> infrL = new List<ExpiryNotificationModel>();
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {

                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT");
                // The chained Append calls produce "emp.EmployeeCode,emp.Name,emp.Arabic_Name"
                // followed by a line break.
                query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name").AppendLine("");
                query.AppendLine("from [dbo].[Employees] emp");
                // The inner joins to Departments and Divisions drop employees whose department or
                // division row is missing, even though neither table is filtered or selected.
                query.AppendLine("Inner Join [dbo].[Sections] sec on emp.SectionCode = sec.SectionCode");
                query.AppendLine("Inner Join [dbo].[Departments] dept on dept.DepartmentCode = emp.DepartmentCode");
                query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = dept.DivisionCode");
                // Only the section's Closed flag is checked here; closed departments or divisions
                // do not exclude anyone.
                query.AppendLine("where sec.Closed = 0 and  emp.LocationCode = @locCode");
                query.AppendLine("and  emp.Active=1 ");
                query.AppendLine("and"); query.AppendLine(" (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                query.AppendLine("and sec.SectionCode = @sectioncode");
                infrL = db.Query<ExpiryNotificationModel>(query.ToString(), new { sectioncode = sectionCode, langCode = (int)base.LanguageId, empCodes = empCodes, locCode = locCode }).ToList();
            }
            return infrL;
        }
        #endregion
    }
}
