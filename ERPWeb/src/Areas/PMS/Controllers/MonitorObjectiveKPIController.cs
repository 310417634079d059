/*
 * Returns JSON for a monitoring screen that walks down from appraisal settings to goals,
 * departments, objectives, KPIs and finally employees. Each action takes the code chosen at the
 * level above, passes it to IApiPerformanceSystemService, and turns a null reply into an empty
 * list, so the client always receives an array. Two actions add data on the way: goals get a
 * shared AllApproved flag and KPI employees get their images. SendEmployeesMail posts for a whole
 * appraisal setting and answers with a (success, message) tuple.
 */
using BLL.Base;
using Models.Base.Resources;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Models.Common;
using Models.PMS.PerformanceSystem;
using Newtonsoft.Json;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Models.PMS.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class MonitorObjectiveKPIController : BaseController
    {
        private readonly IApiPerformanceSystemService _apiService;

        public MonitorObjectiveKPIController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
     

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityIdsEnum.PMS_Monitoing_Objective_KPI })]
        [HttpGet, Audit]
        public ActionResult Index()
        {
            return View();
        }



        public async Task<ActionResult> GetAllAppraisalSettingGoals(int appraisalSettingCode)
        {
            var res = await _apiService.GetAllAppraisalSettingGoals(appraisalSettingCode);
            var lstGoals = res.Response;
            if (lstGoals == null)
            {
                lstGoals = new List<MonitorAppraisalSettingGoalModel>();
            }

            // The flag is computed once over all goals and copied onto each, so one unapproved
            // goal out of three gives AllApproved false on all three; for an empty list All
            // returns true, but no goal exists to carry it.
            var allApprovedStatus = lstGoals.All(x => x.ApproveStatus);

            foreach (var item in lstGoals)
            {

                item.AllApproved = allApprovedStatus;

            }


            return Json(lstGoals, JsonRequestBehavior.AllowGet);
        }




        public async Task<ActionResult> GetGoalDepartments(int appraisalGoalSettingDetailCode)
        {
            var res = await _apiService.GetGoalDepartments(appraisalGoalSettingDetailCode);
            var lstDepartMents = res.Response;
            if (lstDepartMents == null)
            {
                lstDepartMents = new List<MonitorDepartmentModel>();
            }
            return Json(lstDepartMents, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Objectives are narrowed by three values at once: goal detail, department and appraisal
        /// setting.
        /// </summary>
        public async Task<ActionResult> GetDepartmentObjectives(int appraisalGoalSettingDetailCode, string departmentCode, int appraisalSettingCode)
        {
            var res = await _apiService.GetDepartmentObjectives(appraisalGoalSettingDetailCode, departmentCode, appraisalSettingCode);
            var lstObjectives = res.Response;
            if (lstObjectives == null)
            {
                lstObjectives = new List<MonitorObjectiveModel>();
            }
            return Json(lstObjectives, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> GetObjectiveKPIs(int appraisalGoalObjectiveDetailCode)
        {
            var res = await _apiService.GetObjectiveKPIs(appraisalGoalObjectiveDetailCode);
            var lstKPIs = res.Response;
            if (lstKPIs == null)
            {
                lstKPIs = new List<MonitorObjectiveKPIModel>();
            }
            return Json(lstKPIs, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// The KPI element code together with the objective detail code selects which employees are
        /// returned.
        /// </summary>
        public async Task<ActionResult> GetKPIEmployees(int appraisalGoalObjectiveDetailCode, int kPIElementCode)
        {
            var res = await _apiService.GetKPIEmployees(appraisalGoalObjectiveDetailCode, kPIElementCode);
            var lstKPIEmployees = res.Response;
            if (lstKPIEmployees == null)
            {
                lstKPIEmployees = new List<MonitorGetKPIEmployeeModel>();
            }

            if (lstKPIEmployees.Count() > 0)

            {

                foreach (var item in lstKPIEmployees)
                {
                    // GetEmployeeImage is awaited once per employee, one after another, so the
                    // response time grows with the number of employees.
                    item.UserImage = await GetEmployeeImage(item.EmployeeCode);
                }
            } 

            return Json(lstKPIEmployees, JsonRequestBehavior.AllowGet);
        }



        [HttpPost]
        public async Task<ActionResult> SendEmployeesMail(int appraisalSettingCode)
        {

            try
            {
                var res = await _apiService.SendEmployeesMail(appraisalSettingCode);

                // On failure the API's message is replaced by a fixed resource message, but the
                // API's status code is still passed on.
                return res.IsSucceded ? Json(new Tuple<bool, string>(true, AppraisalGoalSettingRes.EmailSentSuccessfullyMSg))
                         : ResponseFailedMessage(AppraisalGoalSettingRes.FailedSendEmailMSg, res.StatusCode);

            }
            catch (Exception ex)
            {
                // logging
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Send Employees Mail Error");

            }

            // Reached only when sending threw; the caught exception is logged first.
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));



        }



        public async Task<ActionResult> GetMonitorAppraisalSettingList()
        {
            // A null reply becomes an empty list, so the client gets an empty array instead of
            // null.
            var res = await _apiService.GetMonitorAppraisalSettingList();
            var lstMonitorAppraisalSettingList = res.Response;
            if (lstMonitorAppraisalSettingList == null)
            {
                lstMonitorAppraisalSettingList = new List<MonitorAppraisalSettingListModel>();
            }
            return Json(lstMonitorAppraisalSettingList, JsonRequestBehavior.AllowGet);
        }








    }
}
