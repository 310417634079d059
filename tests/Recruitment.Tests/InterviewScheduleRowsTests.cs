using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ERPWeb.Areas.Recruitment.Controllers;
using Models.Recruitment;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// The rows of an interview schedule being edited (InterviewScheduleController keeps them between
    /// the grid's requests): a new row takes the key after the highest present, so a key freed below
    /// it is not given again.
    /// </summary>
    public class InterviewScheduleRowsTests
    {
        private static List<InterviewScheduleModel> Rows(Controller controller) =>
            (List<InterviewScheduleModel>)controller.TempData.Peek("InterviewScheduleList");

        [Fact]
        public void A_new_row_takes_the_key_after_the_highest_and_a_freed_lower_key_is_not_given_again()
        {
            var controller = new InterviewScheduleController(null);
            controller.TempData["InterviewScheduleList"] = new List<InterviewScheduleModel>
            {
                new InterviewScheduleModel { Key = 1 },
                new InterviewScheduleModel { Key = 3 }
            };

            controller.AddInterviewScheduleRow(new InterviewScheduleModel());
            controller.DeleteInterviewScheduleRow(1);
            controller.AddInterviewScheduleRow(new InterviewScheduleModel());

            Assert.Equal(new int?[] { 3, 4, 5 }, Rows(controller).Select(p => p.Key).ToArray());
        }

        [Fact]
        public void The_first_row_of_an_empty_schedule_is_key_1()
        {
            var controller = new InterviewScheduleController(null);

            controller.TempData["InterviewScheduleList"] = new List<InterviewScheduleModel>();
            controller.AddInterviewScheduleRow(new InterviewScheduleModel());

            Assert.Equal(1, Rows(controller).Single().Key);
        }
    }
}
