/*
 * Builds pie-chart data showing how payroll cost is spread across the organisation tree of
 * locations, divisions, departments and sections, plus a per-employee list for one section. Each
 * query reads a per-year table named ResultNet followed by the year, sums either TotalSalary or
 * Net, and restricts rows to the employee and location codes passed in as comma-separated strings.
 * SplitCodes turns those strings into integer lists that Dapper expands into IN clauses. After
 * querying, each chart row gets its share of the total and a random colour. Connections use
 * CommonFunctions.GetConnectionStringByConfig() rather than the connection string passed to the
 * constructor.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Unity.Interception.Utilities;

namespace BLL.Dashboard.Payroll
{
    public class EmployeesCostDistributionRepository : BaseRepository
    {
        public EmployeesCostDistributionRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }
        /// <summary>
        /// Returns one chart slice per organisational unit at the level chosen by
        /// distributionLevel: 1 locations, 2 divisions, 3 departments, any other value sections.
        /// </summary>
        public List<ChartModel> GetEmployeesCostDistributionStatistics(string empCodesFullOption, string empCodes, int distributionLevel, byte locationCode, int pYear, int? period, bool isTotalSalary, string locationCodes)
        {
            List<ChartModel> cahrtList = new List<ChartModel>();
            // Chooses the summed amount once. The fragment ends with a comma because the category
            // column follows it in every query.
            var countCol = isTotalSalary ? "Sum(emp.TotalSalary) as count," : "Sum(emp.Net) as count,"; 
            using (IDbConnection _dbContext = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder _query = new StringBuilder();


                // Every branch returns the same column set: count, a "code&name" category, a
                // constant FieldCode naming the level, and the raw categoryCode, all mapped onto
                // ChartModel.
                if (distributionLevel == 1)
                {
                    _query.AppendLine("SELECT");
                    _query.AppendLine(countCol);
                    // The category joins code and localized name with '&', e.g. location 3 named
                    // Main gives "3&Main". The numeric LocationCode is converted to VARCHAR so it
                    // can be concatenated.
                    _query.AppendLine("CONVERT(VARCHAR, src.LocationCode) + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                    _query.AppendLine("1 as FieldCode,");
                    _query.AppendLine("src.LocationCode as categoryCode");
                    _query.AppendLine("from [dbo].[Location] src");
                    // The year picks the table, e.g. pYear 2023 reads [dbo].[ResultNet2023]. Only
                    // closed = 0 locations are included.
                    _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.LocationCode = src.LocationCode");
                    // A null period disables the period filter, so all periods of the year are
                    // summed.
                    _query.AppendLine("where src.Closed = 0  and (@period is null or emp.Period = @period)");
                    _query.AppendLine(" and (src.LocationCode IN @locationCodeList)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                    // Employees must be in both code lists, so only the intersection of the two
                    // lists is counted.
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                    _query.AppendLine("group by src.LocationCode, src.Arabic_Name, src.Name");
                }
                else if (distributionLevel == 2)
                {
                    _query.AppendLine("SELECT");
                    _query.AppendLine(countCol);
                    _query.AppendLine("src.DivisionCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                    _query.AppendLine("2 as FieldCode,");
                    _query.AppendLine("src.DivisionCode as categoryCode");
                    _query.AppendLine("from [dbo].[Divisions] src");
                    _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DivisionCode = src.DivisionCode");
                    // Divisions not tied to a location (null MandatoryLocation) are always
                    // eligible. Others must match locationCode.
                    _query.AppendLine("where src.Closed = 0 and (src.MandatoryLocation is null or src.MandatoryLocation = @locCode) and (@period is null or emp.Period = @period)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                    _query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");
                }
                else if (distributionLevel == 3)
                {
                    _query.AppendLine("SELECT");
                    _query.AppendLine(countCol);
                    _query.AppendLine("src.DepartmentCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                    _query.AppendLine("3 as FieldCode,");
                    _query.AppendLine("src.DepartmentCode as categoryCode");
                    _query.AppendLine("from [dbo].[Departments] src");
                    _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                    // Departments carry no location, so the division is joined to apply the
                    // MandatoryLocation rule.
                    _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                    _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation = @locCode) and (@period is null or emp.Period = @period)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                    _query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                }
                else
                {
                    _query.AppendLine("SELECT");
                    _query.AppendLine(countCol);
                    _query.AppendLine("src.SectionCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                    _query.AppendLine("4 as FieldCode,");
                    _query.AppendLine("src.SectionCode as categoryCode");
                    _query.AppendLine("from [dbo].[Sections] src");
                    _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.SectionCode = src.SectionCode");
                    _query.AppendLine("Inner Join [dbo].[Departments] dept on dept.DepartmentCode = src.DepartmentCode");
                    // Sections reach their division through their department to apply the same
                    // location rule.
                    _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = dept.DivisionCode");
                    _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation = @locCode) and (@period is null or emp.Period = @period)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                    _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                    _query.AppendLine("group by src.SectionCode, src.Arabic_Name, src.Name");
                }
                // locCode is only referenced by the division, department and section queries.
                // Unused parameters are ignored by the SQL text.
                var list = _dbContext.Query<ChartModel>(_query.ToString(), new
                {
                    langCode = (int)LanguageId,
                    locCode = locationCode,
                    period = period,
                    locationCodeList = SplitCodes(locationCodes),
                    empCodeList = SplitCodes(empCodes),
                    empCodeFullOptionList = SplitCodes(empCodesFullOption),
                }).ToList();


                // Sum of all slice amounts, used as the denominator for each slice's share.
                var totalCount = list.Sum(p => p.count);


                Random random = new Random();
                foreach (var item in list)
                {
                    // Share rounded to two places, e.g. amounts 30 and 70 give 0.3 and 0.7.
                    item.value = Math.Round(item.count / totalCount, 2);
                    // random.Next(0x1000000) yields 0 to 0xFFFFFF, printed as six hex digits, e.g.
                    // 255 becomes "#0000FF". A new Random per call means colours change between
                    // calls.
                    item.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    cahrtList.Add(item);
                }


            }
            return cahrtList;
        }

        /// <summary>
        /// Overload that moves one level from a clicked slice. drillDownFlag 1 goes down a level
        /// below the unit in code. Otherwise it goes back up, rebuilding the parent level from
        /// code. fieldCode is the level to show.
        /// </summary>
        public List<ChartModel> GetEmployeesCostDistributionStatistics(string empCodesFullOption, string empCodes, int distributionLevel, byte locationCode, int pYear, int? period, int drillDownFlag, int fieldCode, string code, bool isTotalSalary, string locationCodes)
        {
            List<ChartModel> cahrtList = new List<ChartModel>();
            var countCol = isTotalSalary ? "Sum(emp.TotalSalary) as count," : "Sum(emp.Net) as count,";
            using (IDbConnection _dbContext = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder _query = new StringBuilder();

                // Drill down: code is the key of the clicked parent, i.e. a location for
                // divisions, a division for departments and a department for sections.
                if (drillDownFlag == 1)
                {
                    if (fieldCode == 2)
                    {
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("src.DivisionCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("2 as FieldCode,");
                        _query.AppendLine("src.DivisionCode as categoryCode");
                        _query.AppendLine("from [dbo].[Divisions] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DivisionCode = src.DivisionCode");
                        // Shows the clicked location's divisions plus divisions with no mandatory
                        // location.
                        _query.AppendLine("where src.Closed = 0 and (src.MandatoryLocation is null or src.MandatoryLocation = @code) and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");
                    }
                    else if (fieldCode == 3)
                    {
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("src.DepartmentCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("3 as FieldCode,");
                        _query.AppendLine("src.DepartmentCode as categoryCode");
                        _query.AppendLine("from [dbo].[Departments] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                        _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                        // Limits departments to the clicked division and to divisions whose
                        // location is unset or in locationCodes.
                        _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation IN @locationCodeList) and src.DivisionCode = @code and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                    }
                    else
                    {
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        // Shows the sections of the clicked department, within divisions whose
                        // location is unset or in locationCodes.
                        _query.AppendLine("src.SectionCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("4 as FieldCode,");
                        _query.AppendLine("src.SectionCode as categoryCode");
                        _query.AppendLine("from [dbo].[Sections] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.SectionCode = src.SectionCode");
                        _query.AppendLine("Inner Join [dbo].[Departments] dept on dept.DepartmentCode = src.DepartmentCode");
                        _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = dept.DivisionCode");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or  div.MandatoryLocation IN @locationCodeList) and src.DepartmentCode = @code and (@period is null or emp.Period = @period)");
                        _query.AppendLine("group by src.SectionCode, src.Arabic_Name, src.Name");
                    }
                }
                else
                {
                    // Going up: code holds a key from the level being left, so some branches first
                    // translate it into the key of the parent to filter by.
                    if (fieldCode == 1)
                    {
                        // Back at the top, code is not used and all permitted locations are
                        // listed, as in the first overload's level 1.
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("CONVERT(VARCHAR, src.LocationCode) + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("1 as FieldCode,");
                        _query.AppendLine("src.LocationCode as categoryCode");
                        _query.AppendLine("from [dbo].[Location] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.LocationCode = src.LocationCode");
                        _query.AppendLine("where src.Closed = 0  and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (src.LocationCode IN @locationCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.LocationCode, src.Arabic_Name, src.Name");
                    }
                    else if (fieldCode == 2)
                    {
                        // code is a department here. Its division is looked up, then that
                        // division's MandatoryLocation replaces code. An unknown department or a
                        // division with no location leaves code null.
                        var divisionCode = _dbContext.Query<string>("Select DivisionCode From [dbo].[Departments] where DepartmentCode = @code", new
                        {
                            code = code
                        }).FirstOrDefault();
                        code = _dbContext.Query<string>("Select MandatoryLocation From [dbo].[Divisions] where DivisionCode = @divisionCode", new
                        {
                            divisionCode = divisionCode
                        }).FirstOrDefault();
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("src.DivisionCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("2 as FieldCode,");
                        _query.AppendLine("src.DivisionCode as categoryCode");
                        _query.AppendLine("from [dbo].[Divisions] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DivisionCode = src.DivisionCode");
                        // With a null @code the equality matches nothing, so only divisions
                        // without a mandatory location remain.
                        _query.AppendLine("where src.Closed = 0 and (src.MandatoryLocation is null or src.MandatoryLocation =@code) and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name");
                    }
                    else if (distributionLevel == 1)
                    {
                        code = _dbContext.Query<string>("Select DivisionCode From [dbo].[Departments] where DepartmentCode = @code", new
                        {
                            code = code
                        }).FirstOrDefault();
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("src.DepartmentCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("3 as FieldCode,");
                        _query.AppendLine("src.DepartmentCode as categoryCode");
                        _query.AppendLine("from [dbo].[Departments] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                        _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                        _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation IN @locationCodeList) and src.DivisionCode = @code and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                    }
                    else
                    {
                        _query.AppendLine("SELECT");
                        _query.AppendLine(countCol);
                        _query.AppendLine("src.DepartmentCode + '&' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category,");
                        _query.AppendLine("3 as FieldCode,");
                        _query.AppendLine("src.DepartmentCode as categoryCode");
                        _query.AppendLine("from [dbo].[Departments] src");
                        _query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                        _query.AppendLine("Inner Join [dbo].[Divisions] div on div.DivisionCode = src.DivisionCode");
                        _query.AppendLine("where src.Closed = 0 and (div.MandatoryLocation is null or div.MandatoryLocation IN @locationCodeList) and (@period is null or emp.Period = @period)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeList)");
                        _query.AppendLine(" and (emp.EmployeeCode IN @empCodeFullOptionList)");
                        _query.AppendLine("group by src.DepartmentCode, src.Arabic_Name, src.Name");
                    }
                }
                // code is passed after any reassignment above, so the queries see the translated
                // parent key.
                var list = _dbContext.Query<ChartModel>(_query.ToString(), new
                {
                    langCode = (int)LanguageId,
                    locCode = locationCode,
                    code = code,
                    period = period,
                    locationCodeList = SplitCodes(locationCodes),
                    empCodeList = SplitCodes(empCodes),
                    empCodeFullOptionList = SplitCodes(empCodesFullOption),
                }).ToList();


                // Shares and colours are assigned exactly as in the first overload.
                var totalCount = list.Sum(p => p.count);


                Random random = new Random();
                foreach (var item in list)
                {

                    item.value = Math.Round(item.count / totalCount, 2);
                    item.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    cahrtList.Add(item);
                }


            }
            return cahrtList;
        }

        /// <summary>
        /// Lists every employee row of one section from the year's ResultNet table, optionally for
        /// one period. Amounts are hidden for employees outside userEmployeesFullOptionLst.
        /// </summary>
        public List<EmployeesCostDistributionModel> GetEmployeesCostDistributionDetails(string sectionCode, int year, int? period, bool isTotalSalary, List<int> userEmployeesFullOptionLst)
        {
            List<EmployeesCostDistributionModel> cahrtList = new List<EmployeesCostDistributionModel>();
            // Both columns read the same amount. LocalNetStr is the display copy that may be
            // masked, while LocalNet keeps the number.
            var localNetStr = isTotalSalary ? "src.TotalSalary as LocalNetStr ," : "src.Net as LocalNetStr ,"; 
            var localNet = isTotalSalary ? "src.TotalSalary as LocalNet" : "src.Net as LocalNet";
            using (IDbConnection _dbContext = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder _query = new StringBuilder();
                _query.AppendLine("SELECT");
                _query.AppendLine("src.EmployeeCode,");
                _query.AppendLine("src.Name,");
                _query.AppendLine("src.Arabic_Name,");                
                _query.AppendLine(localNetStr);
                _query.AppendLine(localNet);
                _query.AppendLine($"from [dbo].[ResultNet{year}] src");
                // As in the chart queries, a null period returns rows from every period of the
                // year.
                _query.AppendLine("where src.SectionCode = @sectioncode and (@period is null or src.Period = @period)");
                var list = _dbContext.Query<EmployeesCostDistributionModel>(_query.ToString(), new
                {
                    sectioncode = sectionCode,
                    langCode = (int)LanguageId,
                    period = period
                }).ToList();

                // For each employee whose code is not in userEmployeesFullOptionLst, replaces the
                // text amount with asterisks through the ForEach extension. The numeric LocalNet
                // is left as read.
                list.Where(p => !userEmployeesFullOptionLst.Contains(p.EmployeeCode)).ForEach(i => i.LocalNetStr = "******");
                cahrtList.AddRange(list);
            }
            return cahrtList;
        }

        /// <summary>
        /// Turns a comma-separated list into integers. Spaces and single quotes around each item
        /// are stripped and empty items are skipped, e.g. "'1', '2',," gives [1, 2]. A non-numeric
        /// item makes int.Parse throw FormatException, and a null string throws when Split is
        /// called.
        /// </summary>
        private static List<int> SplitCodes(string codes)
        {
            return codes.Split(',')
                .Select(c => c.Trim().Trim('\''))
                .Where(c => c.Length > 0)
                .Select(int.Parse)
                .ToList();
        }

    }
}
