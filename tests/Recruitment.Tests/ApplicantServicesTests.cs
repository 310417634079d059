/*
 * Runs the recruitment services and one controller against hand-written in-memory repositories and
 * a unit of work whose Commit returns a chosen row count. Each fake keeps only the state its test
 * needs: lists searched with LINQ, fixed return values, or flags that steer the service. The
 * services are built directly around the fakes. The education controller also gets a fake HTTP
 * context: its session holds the logged-in applicant and its application state reports a licensed
 * self-service module.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BLL.Recruitment;
using BLL.Recruitment.Repositories;
using BLL.Recruitment.Services;
using DAL.Recruitment.Repositories;
using ERPWeb.Areas.Recruitment.Controllers;
using Models.Base;
using Models.Common;
using Models.Recruitment;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// The applicant portal's rules: one CV a user, one default contact of each type, the
    /// unpublished positions an applicant chose, and the numbering of offers.
    /// </summary>
    public class ApplicantServicesTests
    {
        /// <summary>
        /// Commit reports Rows as the number of saved rows; the contact test sets it to 2 so that
        /// this count can be told apart from the -1 the service reports.
        /// </summary>
        private sealed class UoW : IRecruitmentUoW
        {
            public int Rows = 1;
            public int Commit() => Rows;
        }

        private sealed class Employees : IRecruitEmployeeRepository
        {
            public readonly List<RecruitEmployeeModel> Rows = new List<RecruitEmployeeModel>();
            public int SavedCode { get; private set; }
            /// <summary>
            /// Returns the user's first CV or null; this fake ignores the language argument.
            /// </summary>
            public RecruitEmployeeModel GetByForeignerUser(int foreignerUserCode, Languages lang) => Rows.FirstOrDefault(p => p.ForeignerUserCode == foreignerUserCode);
            public RecruitEmployeeModel GetById(int recruitEmployeeCode, Languages lang) => Rows.FirstOrDefault(p => p.RecruitEmployeeCode == recruitEmployeeCode);
            public void Save(RecruitEmployeeModel model)
            {
                var row = GetById(model.RecruitEmployeeCode, Languages.English);
                if (row == null)
                    Rows.Add(row = new RecruitEmployeeModel { RecruitEmployeeCode = Rows.Count + 1 });
                row.ForeignerUserCode = model.ForeignerUserCode;
                row.Name = model.Name;
                SavedCode = row.RecruitEmployeeCode;
            }
        }

        [Fact]
        public void Saving_a_new_cv_for_a_user_who_has_one_changes_that_one()
        {
            var employees = new Employees();
            var service = new RecruitEmployeeService(new UoW(), employees);

            // Both saves carry code 0 and the same user 9; the asserts show that the second save
            // landed on the first row instead of adding one.
            var first = service.SaveAndGetId(new RecruitEmployeeModel { ForeignerUserCode = 9, Name = "A" });
            var second = service.SaveAndGetId(new RecruitEmployeeModel { ForeignerUserCode = 9, Name = "B" });

            // Both calls return code 1, the single row, which now holds the second name.
            Assert.Equal(first, second);
            Assert.Single(employees.Rows);
            Assert.Equal("B", employees.Rows[0].Name);
        }

        /// <summary>
        /// ClearOtherDefaults reports HadDefault, meaning another contact had held the default
        /// flag; SavedCode is fixed at 31 so the test can see it copied into the model.
        /// </summary>
        private sealed class Contacts : IRecruitEmployeeContactRepository
        {
            public bool HadDefault;
            public int SavedCode => 31;
            public List<RecruitEmployeeContactModel> GetAll(Languages lang, int recruitEmployeeCode) => new List<RecruitEmployeeContactModel>();
            public RecruitEmployeeContactModel GetById(int code, Languages lang) => null;
            public bool ClearOtherDefaults(RecruitEmployeeContactModel model) => HadDefault;
            public void Save(RecruitEmployeeContactModel model) { }
            public void Remove(int code) { }
        }

        [Fact]
        public void A_default_contact_that_takes_the_flag_from_another_reports_minus_one()
        {
            // Commit reports 2 rows, so a result of -1 cannot come from the commit count.
            var service = new RecruitEmployeeContactService(new UoW { Rows = 2 }, new Contacts { HadDefault = true });
            var contact = new RecruitEmployeeContactModel { RecruitEmployeeCode = 3, ContactTypeCode = 1, IsDefault = true };

            service.Save(contact);

            // -1 means the default flag was taken from another contact, and the repository's code
            // 31 is written back to the model.
            Assert.Equal(-1, service.OperationResult);
            Assert.Equal(31, contact.RecruitEmployeeContactCode);

            // With IsDefault false the result falls back to the commit count of 2, even though the
            // fake would still report a cleared default.
            service.Save(new RecruitEmployeeContactModel { RecruitEmployeeCode = 3, ContactTypeCode = 1, IsDefault = false });
            Assert.Equal(2, service.OperationResult);
        }

        /// <summary>
        /// Two unpublished positions, P1 and P2; only applicant 4 has chosen one, P2.
        /// </summary>
        private sealed class Jobs : IJobRepository
        {
            public List<JobModel> GetAll(Languages lang) => GetNotOnlineJobs(lang);
            public List<JobModel> GetNotOnlineJobs(Languages lang) => new List<JobModel> { new JobModel { JobCode = "P1" }, new JobModel { JobCode = "P2" } };
            public List<string> GetUndeclaredPositionCodes(int recruitEmployeeCode) => recruitEmployeeCode == 4 ? new List<string> { "P2" } : new List<string>();
        }

        [Fact]
        public void The_unpublished_positions_an_applicant_chose_come_first_and_selected()
        {
            var jobs = new JobService(new Jobs()).GetNotOnlineJobsByRecruitEmployee(Languages.English, 4);

            // P2 moves ahead of P1 because applicant 4 chose it, and only P2 is marked selected.
            Assert.Equal(new[] { "P2", "P1" }, jobs.Select(p => p.JobCode));
            Assert.Equal(new[] { true, false }, jobs.Select(p => p.IsSelected));
        }

        /// <summary>
        /// Highest stands for the largest serial number stored for the candidate and job, with null
        /// meaning none; SetStatus always reports no update and GetById finds nothing.
        /// </summary>
        private sealed class Offers : IJobOfferRepository
        {
            public int? Highest;
            public List<JobOfferModel> GetByForeignerUser(int foreignerUserCode, Languages lang) => new List<JobOfferModel>();
            public JobOfferModel GetById(int jobOfferCode, Languages lang) => null;
            public List<JobOfferDetailModel> GetDetails(int jobOfferCode) => new List<JobOfferDetailModel>();
            public List<RecruitJobOfferParameterModel> GetJobOfferParameters(int recruitJobCode) => new List<RecruitJobOfferParameterModel>();
            public string GetJobName(int recruitJobCode, Languages lang) => null;
            public int? GetHighestSerialNumber(int foreignerUserCode, int recruitJobCode) => Highest;
            public bool SetStatus(int jobOfferCode, byte offerStatus) => false;
        }

        [Fact]
        public void Offers_to_a_candidate_for_a_job_are_numbered_from_one_up_and_an_unknown_offer_changes_nothing()
        {
            var offers = new Offers();
            var service = new JobOfferService(new UoW(), offers);

            // With no earlier offer (null) the next number is 1; with 3 stored it is 4.
            Assert.Equal(1, service.GetMaxSerialNumber(9, 10));
            offers.Highest = 3;
            Assert.Equal(4, service.GetMaxSerialNumber(9, 10));

            // Offer 77 is unknown, so the status change returns 0. The details of an unknown offer
            // come back as an empty list, not null.
            Assert.Equal(0, service.JobOfferChangeStatus(77, 2));
            Assert.Empty(service.GetOfferDetailsById(0, Languages.English).JobOfferDetails);
        }

        /// <summary>
        /// Qualifications kept in a list; Remove deletes by code, which is how the test sees which
        /// deletes went through.
        /// </summary>
        private sealed class Educations : IRecruitEmployeeEducationRepository
        {
            public readonly List<RecruitEmployeeEducationModel> Rows = new List<RecruitEmployeeEducationModel>();
            public int SavedCode => 0;
            public List<RecruitEmployeeEducationModel> GetAll(Languages lang, int recruitEmployeeCode) => Rows.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode).ToList();
            public RecruitEmployeeEducationModel GetById(int code, Languages lang) => Rows.FirstOrDefault(p => p.RecruitEmployeeEducationCode == code);
            public void Save(RecruitEmployeeEducationModel model) { }
            public void Remove(int code) => Rows.RemoveAll(p => p.RecruitEmployeeEducationCode == code);
        }

        /// <summary>
        /// A session backed by a dictionary, so the controller can read the logged-in applicant; a
        /// missing key reads as null.
        /// </summary>
        private sealed class Session : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
            public override object this[string name] { get => _values.TryGetValue(name, out var v) ? v : null; set => _values[name] = value; }
        }

        /// <summary>
        /// Application state answers only the AppSettings key, with the self-service module
        /// licensed, and it ignores writes.
        /// </summary>
        private sealed class Application : HttpApplicationStateBase
        {
            public override object this[string name] { get => name == "AppSettings" ? new AppSettings { ModulesLicenses = { [SystemModules.SelfService] = true } } : null; set { } }
        }

        private sealed class Context : HttpContextBase
        {
            private readonly HttpSessionStateBase _session = new Session();
            public override HttpSessionStateBase Session => _session;
            public override HttpApplicationStateBase Application { get; } = new Application();
        }

        [Fact]
        public void An_applicant_deletes_a_qualification_of_their_own_cv_and_not_one_of_another_applicant()
        {
            var employees = new Employees();
            // User 9 owns CV 1 and qualification 21; qualification 20 belongs to CV 2 of user 8.
            employees.Rows.Add(new RecruitEmployeeModel { RecruitEmployeeCode = 1, ForeignerUserCode = 9 });
            employees.Rows.Add(new RecruitEmployeeModel { RecruitEmployeeCode = 2, ForeignerUserCode = 8 });
            var educations = new Educations();
            educations.Rows.Add(new RecruitEmployeeEducationModel { RecruitEmployeeEducationCode = 20, RecruitEmployeeCode = 2 });
            educations.Rows.Add(new RecruitEmployeeEducationModel { RecruitEmployeeEducationCode = 21, RecruitEmployeeCode = 1 });
            var controller = new RecruitEmployeeEducationController(new RecruitEmployeeEducationService(new UoW(), educations), new RecruitEmployeeService(new UoW(), employees));
            // The controller reads Session through this context, so the context must be attached
            // before the session value is set.
            controller.ControllerContext = new ControllerContext(new Context(), new RouteData(), controller);
            controller.Session["ForeignerLoggedUser"] = new ForeignerLoggedUser { ForeignerUserCode = 9 };

            // Qualification 20 is on another applicant's CV and must survive; 21 is on the
            // logged-in user's own CV and is removed.
            controller.Delete(20);
            controller.Delete(21);

            Assert.Equal(new int?[] { 20 }, educations.Rows.Select(p => p.RecruitEmployeeEducationCode));
        }
    }
}
