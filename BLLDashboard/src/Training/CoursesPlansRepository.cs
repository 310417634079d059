/*
 * Feeds training charts from the CoursesPlanning table joined to Courses. Two chart methods count
 * planned groups per course: one for plans starting in a given year, and one for plans running
 * today. Each has a details method that returns the plan rows for one course under the same date
 * rule. A chart slice's FieldCode holds the course code that the details methods take.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Training;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Training
{
    public class CoursesPlansRepository : BaseRepository
    {
        public CoursesPlansRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        public List<ChartModel> GetCoursesPlans(int pYear)
        {
            var retValue = new List<ChartModel>();
            using (IDbConnection conn = new
                System.Data.SqlClient.SqlConnection(ConnectionString))
            {
                var sql = new StringBuilder();
                // COUNT(GroupNumber) skips rows whose GroupNumber is null; the alias Count fills
                // the model's count through Dapper's case-insensitive column mapping.
                sql.AppendLine(" select count (GroupNumber) Count ,src.CourseCode as FieldCode,case when @langCode = 1 then crs.Arabic_Name else crs.Name end  as category  from CoursesPlanning as src ");
                sql.AppendLine("inner join Courses as crs on src.CourseCode=crs.CourseCode ");
                // Only the year of Datafrom is tested, so a plan that starts in month 12 of the
                // prior year and runs into this year is not counted.
                sql.AppendLine("where Year(Datafrom)=@Year");
                sql.AppendLine("group by src.CourseCode,crs.Arabic_Name,crs.Name");
                List<ChartModel> searchModel = conn.Query<ChartModel>(sql.ToString(), new { langCode = (int)LanguageId, Year = pYear }).ToList();
                // Each value is the course's count divided by the total, rounded to two places.
                // Colors come from a new Random on each call, so they differ on every request.
                var sum = searchModel.Sum(p => p.count);
                Random random = new Random();
                foreach (var model in searchModel)
                {
                    model.value = Math.Round(model.count / sum,2);
                    model.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    retValue.Add(model);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the plan rows for one course whose Datafrom falls in the given year, matching
        /// one slice of GetCoursesPlans.
        /// </summary>
        public List<CoursesPlanningModel> GetCoursesPlanningDetails(int courseCode , int year)
        {
            List<CoursesPlanningModel> retValue = new List<CoursesPlanningModel>();
            using (IDbConnection connection = new SqlConnection(ConnectionString))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("select src.CourseCode,TrainingPlace,Datafrom,DataTo,TotalHours,DaysCount,EmployeesCount,case when @langCode = 1 then crs.Arabic_Name else crs.Name end  as CourseName  from CoursesPlanning as src ");
                sql.AppendLine("inner join Courses as crs on src.CourseCode=crs.CourseCode");
                sql.AppendLine("where Year(Datafrom)=@Year and src.CourseCode=@CourseCode");
                var data = connection.Query<CoursesPlanningModel>(sql.ToString(), new { langCode = (int)LanguageId, Year = year , CourseCode = courseCode }).ToList();
                retValue.AddRange(data);
            }
            return retValue;
        }

        /// <summary>
        /// Counts groups per course for plans where today's date lies between Datafrom and DataTo.
        /// BETWEEN includes both ends, so a plan ending today still counts.
        /// </summary>
        public List<ChartModel> GetRuningCoursesPlans()
        {
            var retValue = new List<ChartModel>();
            using (IDbConnection conn = new
                System.Data.SqlClient.SqlConnection(ConnectionString))
            {
                var sql = new StringBuilder();
                sql.AppendLine(" select count (GroupNumber) Count ,src.CourseCode as FieldCode,case when @langCode = 1 then crs.Arabic_Name else crs.Name end  as category  from CoursesPlanning as src ");
                sql.AppendLine("inner join Courses as crs on src.CourseCode=crs.CourseCode ");
                sql.AppendLine("where @date between Datafrom and DataTo");
                sql.AppendLine("group by src.CourseCode,crs.Arabic_Name,crs.Name");

                // DateTime.Now.Date is the server's local date at midnight.
                var searchModel = conn.Query<ChartModel>(sql.ToString(), new { langCode = (int)LanguageId, date = DateTime.Now.Date }).ToList();
                var sum = searchModel.Sum(p => p.count);
                Random random = new Random();
                foreach (var model in searchModel)
                {
                    model.value = Math.Round(model.count / sum,2);
                    model.color = string.Format("#{0:X6}", random.Next(0x1000000));
                    retValue.Add(model);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the plan rows for one course running today, matching one slice of
        /// GetRuningCoursesPlans. The date is read again here, so a call just after midnight can
        /// see a different day than the chart it drills into.
        /// </summary>
        public List<CoursesPlanningModel> GetRuningPlanCoursesDetails(int courseCode)
        {
            List<CoursesPlanningModel> retValue = new List<CoursesPlanningModel>();
            using (IDbConnection connection = new SqlConnection(ConnectionString))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("select src.CourseCode,TrainingPlace,Datafrom,DataTo,TotalHours,DaysCount,EmployeesCount,case when @langCode = 1 then crs.Arabic_Name else crs.Name end  as CourseName  from CoursesPlanning as src ");
                sql.AppendLine("inner join Courses as crs on src.CourseCode=crs.CourseCode");
                sql.AppendLine("where  @date between Datafrom and DataTo and src.CourseCode=@CourseCode");
                var data = connection.Query<CoursesPlanningModel>(sql.ToString(), new { langCode = (int)LanguageId, date = DateTime.Now.Date, CourseCode = courseCode }).ToList();
                retValue.AddRange(data);
            }
            return retValue;
        }
    }
}
