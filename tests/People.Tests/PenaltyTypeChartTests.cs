using TestSupport;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Mvc;
using ERPWeb.Areas.Personal.Controllers;
using Models.Dashboard;
using Xunit;

namespace People.Tests
{
    /// <summary>
    /// The penalties chart of the personnel dashboard (PersonnelDashboardController.GetPenaltyType), over the SQL
    /// Server stand-in: it counts the penalties of the chosen departments in the chosen dates, one item a department.
    /// </summary>
    public class PenaltyTypeChartTests
    {
        private static void Execute(string sql, int penaltyCode)
        {
            using (var db = new SqlConnection(Site.BranchDatabase))
            {
                db.Open();
                var command = new SqlCommand(sql, db);
                command.Parameters.AddWithValue("@code", penaltyCode);
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void The_chart_counts_the_penalties_given_in_the_dates_chosen()
        {
            int penaltyCode = 900000 + new Random().Next(90000);
            Execute("INSERT INTO PenaltiesList (PenaltyCode, Name, Arabic_Name) VALUES (@code, 'Chart test', 'Chart test'), (@code + 1, 'Chart test 2', 'Chart test 2'); " +
                    "INSERT INTO Penalties (EmployeeCode, PenaltyCode, Date) VALUES (1, @code, '2093-03-10'), (1, @code + 1, '2093-03-11')", penaltyCode);
            try
            {
                using (var site = new Site())
                {
                    var controller = site.Controller(new PersonnelDashboardController());

                    var chart = (List<ChartModel>)((JsonResult)controller.GetPenaltyType(new DateTime(2093, 3, 1), new DateTime(2093, 3, 31), new List<int> { 1 })).Data;

                    // one item for the department, with both of its penalties, of two types
                    Assert.Equal(2, Assert.Single(chart).count);
                }
            }
            finally
            {
                Execute("DELETE FROM Penalties WHERE PenaltyCode IN (@code, @code + 1); DELETE FROM PenaltiesList WHERE PenaltyCode IN (@code, @code + 1)", penaltyCode);
            }
        }
    }
}
