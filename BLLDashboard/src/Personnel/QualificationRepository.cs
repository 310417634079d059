/*
 * Feeds dashboard charts from the employee, section and education tables. GetBirthDatesEmpSections
 * counts, per section, the employees born in a given month and optionally a given year.
 * GetCountOfQualification counts education records per qualification. GetQualifications lists the
 * education rows for one qualification code, which the chart passes on as each slice's FieldCode.
 * Both qualification methods read the same source table, chosen by the QualificationsRead
 * configuration value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using BLL.Base;
using BLL.Common;
using Models.Base;
using Models.Dashboard;
using Dapper;
using System.Linq;
using Models.Dashboard.Personnel;

namespace BLL.Dashboard.Personnel
{
    public class QualificationRepository : BaseRepository
    {
        public QualificationRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {

        }
        /// <summary>
        /// Builds the same section slices as the birthday chart, but matches a single birth month
        /// instead of a month-day window.
        /// </summary>
        public List<ChartModel> GetBirthDatesEmpSections(DashboardModelSearch search)
        {
            List<ChartModel> retValue = new List<ChartModel>();
            using (IDbConnection connection = new SqlConnection(ConnectionString))
            {
                StringBuilder sql = new StringBuilder();
                // The category label has the form "section name&section code". The code after "&"
                // identifies the section when a slice is clicked.
                sql.AppendLine("select COUNT(EmployeeCode) as count ,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end + '&'+Sec.SectionCode as category ");
                sql.AppendLine("from Employees as emp ");
                sql.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                sql.AppendLine("where MONTH(emp.BirthDate) = @month ");
                // A Year of zero or less leaves the year condition out, so births in every year
                // are counted.
                if (search.Year > 0)
                {
                    sql.AppendLine("and year(emp.BirthDate) = @year ");
                }
                // @sectioncodes and @empCodes are comma-separated lists split by dbo.f_split; only
                // employees found in both lists are counted.
                sql.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sql.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sql.AppendLine("group by Sec.SectionCode, Sec.Arabic_Name, Sec.Name");

                List<ChartModel> searchModel = connection.Query<ChartModel>(sql.ToString(),
                    new
                    {
                        langCode = (int)LanguageId,
                        month = search.Month,
                        year = search.Year,
                        sectioncodes = search.SectionCodes,
                        empCodes = search.EmployeeCodes
                    }).ToList();
                // Each slice value is its count over the sum of all counts, rounded to two places;
                // colors are drawn at random on each call, as in the other chart methods.
                var sum = searchModel.Sum(p => p.count);
                Random random = new Random();
                foreach (var model in searchModel)
                {
                    model.value = Math.Round(model.count / sum, 2);
                    model.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    retValue.Add(model);
                }
            }
            return retValue;
        }
        public List<ChartModel> GetCountOfQualification()
        {
            // QualificationsRead decides which education table is read; int.Parse below throws if
            // the value is not a whole number.
            string configValue = new ConfigParameterRepository(ConnectionString, LanguageId).
                GetById("QualificationsRead").ConfigValue;
            List<ChartModel> retValue = new List<ChartModel>();
            using (IDbConnection connection = new SqlConnection(BLL.Base.CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("SELECT");
                // COUNT of EmployeeCode counts education rows, so an employee with two rows for
                // one qualification adds two.
                sql.AppendLine("count (EmployeeEducation.EmployeeCode) as count,");
                sql.AppendLine("case when @langCode = 1 then  Qualification.Arabic_Name  else Qualification.Name  end as category,");
                sql.AppendLine("Qualification.QualificationCode as categoryCode");
                // A value of 90 selects EmployeeEducationData and any other number selects
                // EmployeeEducationFullData. GetQualifications makes the same choice, so chart
                // counts and drill-down rows come from one table.
                if (int.Parse(configValue) == 90)
                {
                    sql.AppendLine("FROM EmployeeEducationData EmployeeEducation");
                }
                else
                {
                    sql.AppendLine("FROM EmployeeEducationFullData EmployeeEducation");
                }
                // The inner join drops education rows whose qualification code has no
                // Qualifications row.
                sql.AppendLine("inner JOIN Qualifications Qualification ON EmployeeEducation.QualificationCode = Qualification.QualificationCode");
                sql.AppendLine("group by   Qualification.Name ,Qualification.Arabic_Name ,Qualification.QualificationCode");
                // Slices come back largest first.
                sql.AppendLine("order by count(*) DESC");
                List<ChartModel> searchModel = connection.Query<ChartModel>(sql.ToString(), new { langCode = (int)LanguageId }).ToList();
                var sum = searchModel.Sum(p => p.count);
                Random random = new Random();
                foreach (var model in searchModel)
                {
                    // FieldCode carries the qualification code that GetQualifications takes as its
                    // argument when a slice is opened.
                    model.FieldCode= model.categoryCode;
                    model.value = Math.Round(model.count / sum, 2);
                    model.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    retValue.Add(model);
                }
            }
            return retValue;
        }
        /// <summary>
        /// Returns one row per education record of the given qualification, with localized names
        /// for employee, section, university, faculty, qualification, specialization and grade.
        /// </summary>
        public List<EmployeeDashboardModel> GetQualifications(int qualificationCode)
        {
            string configValue = new ConfigParameterRepository(ConnectionString, LanguageId).
                GetById("QualificationsRead").ConfigValue;
            using (IDbConnection connection = new SqlConnection(BLL.Base.CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("select");
                sql.AppendLine("Emp.EmployeeCode,");
                sql.AppendLine("case when @langCode = 1 then Emp.Arabic_Name else Emp.Name end  as EmployeeName,");
                sql.AppendLine("case when @langCode = 1 then sec.Arabic_Name else sec.Name end  as SectionName,");
                sql.AppendLine("case when @langCode = 1 then University.Arabic_Name else University.Name end  as UniversityName,");
                sql.AppendLine("case when @langCode = 1 then Faculty.Arabic_Name else Faculty.Name end  as FacultyName,");
                sql.AppendLine("case when @langCode = 1 then Qualification.Arabic_Name else Qualification.Name end  as QualificationName,");
                sql.AppendLine("case when @langCode = 1 then Specialization.Arabic_Name else Specialization.Name end  as SpecializationName,");
                sql.AppendLine("case when @langCode = 1 then Grade.Arabic_Name else Grade.Name end  as GradeName,");
                sql.AppendLine("EmployeeEducation.gradeYear as GradeYear ");
                if (int.Parse(configValue) == 90)
                {
                    sql.AppendLine("FROM EmployeeEducationData EmployeeEducation");
                }
                else
                {
                    sql.AppendLine("FROM EmployeeEducationFullData EmployeeEducation");
                }
                // The left joins keep an education record when a lookup has no match, leaving that
                // name null. The WHERE on Qualification.QualificationCode still drops records that
                // have no matching qualification.
                sql.AppendLine("Left JOIN Universities University ON EmployeeEducation.UniversityCode = University.UniversityCode");
                sql.AppendLine("Left JOIN Faculties Faculty ON EmployeeEducation.FacultyCode = Faculty.FacultyCode");
                sql.AppendLine("Left JOIN Qualifications Qualification ON EmployeeEducation.QualificationCode = Qualification.QualificationCode");
                sql.AppendLine("Left JOIN Specializations Specialization ON EmployeeEducation.SpecializationCode = Specialization.SpecializationCode");
                sql.AppendLine("Left JOIN Grades Grade ON EmployeeEducation.GradeCode = Grade.GradeCode");
                sql.AppendLine("Left JOIN Employees Emp ON Emp.EmployeeCode =EmployeeEducation.EmployeeCode");
                sql.AppendLine("Left Join Sections sec on sec.SectionCode = Emp.SectionCode");
                sql.AppendLine("WHERE Qualification.QualificationCode=@qualificationCode");
                var data = connection.Query<EmployeeDashboardModel>(sql.ToString(), new { langCode = (int)LanguageId, qualificationCode = qualificationCode }).ToList();

                return data;
            }
        }
    }
}
