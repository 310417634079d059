/*
 * Serves the lookup lists that PMS pages load as JSON. Each action awaits one call on the injected
 * performance-system service and returns that call's payload. Nearly every lookup follows the same
 * steps: await the service, replace a null payload with an empty list of the matching type, and
 * serialize it with GET allowed. The browser caches the lookups for 60 seconds, so repeat requests
 * for the same URL within that window do not reach the controller. GetSecurityUserById differs: it
 * wraps a single user in a list and skips the service call when no code is given.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Models.PMS;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{

    /// <summary>
    /// Holds no per-request state besides the service reference injected at construction, so each
    /// action stands alone and the actions can be called in any order.
    /// </summary>
    public class PMSCommonController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every lookup action; all lookup data in this
        /// controller comes through it.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;
        public PMSCommonController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #region LookUps

        /// <summary>
        /// Location Client means only the browser caches the JSON, for 60 seconds. The server still
        /// runs the action for other browsers, and again once the cached entry expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetUserType()
        {
            WebApiResponse<IList<LookUpModel>> result = await _apiService.GetUserType();
            // A null payload is replaced by an empty list, so the client always gets a JSON array
            // it can bind, never a null.
            if (result.Response == null)
            {
                result.Response = new List<LookUpModel>();
            }
            // AllowGet is required because MVC refuses to return JSON to a GET request by default,
            // and these lookups are fetched by GET.
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetIndicatorType()
        {
            WebApiResponse<IList<LookUpModel>> result = await _apiService.GetIndicatorType();
            if (result.Response == null)
            {
                result.Response = new List<LookUpModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAppraisalSettingEvaluationYear()
        {
            WebApiResponse<IList<LookUpModel>>   result = await _apiService.GetAppraisalSettingEvaluationYear();
            if (result.Response == null)
            {
                result.Response = new List<LookUpModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSubjectToEvaluateList()
        {
            WebApiResponse<IList<LookUpModel>> result = await _apiService.GetSubjectToEvaluateList();
            if (result.Response == null)
            {
                result.Response = new List<LookUpModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// userSections is passed unchanged to the service's GetSection. Because the browser caches
        /// by URL, each distinct userSections value gets its own 60-second cache entry.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSections(string userSections)
        {
            WebApiResponse<IList<LookUpModel>> result = await _apiService.GetSection(userSections);
            if (result.Response == null)
            {
                result.Response = new List<LookUpModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Same null-to-empty rule, but the payload is ReportModel, so the fallback list must be
        /// built with that type to fit the declared response.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetReportsList()
        {
            WebApiResponse<IList<ReportModel>> result = await _apiService.GetReportsList();
            if (result.Response == null)
            {
                result.Response = new List<ReportModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetDepartmentsList()
        {
            WebApiResponse<IList<Models.BasicData.DepartmentModel>> result = await _apiService.GetDepartmentsList();
            if (result.Response == null)
            {
                result.Response = new List<Models.BasicData.DepartmentModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetPositionsList()
        {
            WebApiResponse<IList<Models.BasicData.PositionModel>> result = await _apiService.GetPositionsList();
            if (result.Response == null)
            {
                result.Response = new List<Models.BasicData.PositionModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSecurityUserList()
        {
            WebApiResponse<IList<Models.PMS.PerformanceSystem.SecurityUserCustomModel>> result = await _apiService.GetSecurityUserList();
            if (result.Response == null)
            {
                result.Response = new List<Models.PMS.PerformanceSystem.SecurityUserCustomModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Both department-based lookups pass departmentCode straight through. Switching department
        /// produces a new URL and a fresh call, while repeating the same department within 60
        /// seconds is answered from the browser cache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSecurityUserByDepartmentCode(string departmentCode)
        {
            WebApiResponse<IList<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>> result = await _apiService.GetSecurityUserByDepartmentCode(departmentCode);
            if (result.Response == null)
            {
                result.Response = new List<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMangersByDepartmentCode(string departmentCode)
        {
            WebApiResponse<IList<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>> result = await _apiService.GetMangersByDepartmentCode(departmentCode);
            if (result.Response == null)
            {
                result.Response = new List<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Returns JsonResult instead of ActionResult and unwraps Response inline, but keeps the
        /// same rule that a null payload becomes an empty array.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetFilterSecurityUsers(string filter)
        {

            IList<Models.PMS.PerformanceSystem.SecurityUserCustomModel> SecurityUsers = (await _apiService.GetFilterSecurityUsers(filter)).Response;
            if (SecurityUsers == null)
            {
                SecurityUsers = new List<Models.PMS.PerformanceSystem.SecurityUserCustomModel>();
            }
            return Json(SecurityUsers, JsonRequestBehavior.AllowGet);


        }


        /// <summary>
        /// Always returns a list of zero or one user, so the client can handle this like the other
        /// lookups. A missing code gives [] without calling the service, and a null user from the
        /// service also gives []. For example, securityUserCode=5 with a user found yields a
        /// one-element array.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSecurityUserById(int? securityUserCode)
        {
            var result = new List<Models.PMS.PerformanceSystem.SecurityUserCustomModel>();
            if (!securityUserCode.HasValue)
            {
                return Json(result, JsonRequestBehavior.AllowGet);

            }

            Models.PMS.PerformanceSystem.SecurityUserCustomModel securityUser = (await _apiService.GetSecurityUserById(securityUserCode.Value)).Response;

            if (securityUser != null)
            {
                result.Add(securityUser);
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Same shape as GetSecurityUserByDepartmentCode. The service call, not this action,
        /// decides which users are left out.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetUserWithoutCurrentByDepartmentCode(string departmentCode)
        {
            WebApiResponse<IList<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>> result = await _apiService.GetUserWithoutCurrentByDepartmentCode(departmentCode);
            if (result.Response == null)
            {
                result.Response = new List<Models.PMS.PerformanceSystem.SecurityUserCustomForAppGoalSettingMangerModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);


        }


        /// <summary>
        /// Payload type here is AppEvaluationTypeModel, so the empty fallback is created with that
        /// type.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetEvaluationTypes()
        {
            WebApiResponse<IList<Models.PMS.PerformanceSystem.AppEvaluationTypeModel>> result = await _apiService.GetEvaluationTypes();
            if (result.Response == null)
            {
                result.Response = new List<Models.PMS.PerformanceSystem.AppEvaluationTypeModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);



        }



        /// <summary>
        /// From here on the payload type is Models.Base.LookupModel, not the LookUpModel used
        /// above. The empty fallback must be created with this type to match what the service
        /// returns.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetDegrees()
        {
            var result = await _apiService.GetDegrees();
            if (result.Response == null)
            {
                result.Response = new List<Models.Base.LookupModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }



        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetManagerEvaluatorTypesList()
        {
            var result = await _apiService.GetManagerEvaluatorTypesList();
            if (result.Response == null)
            {
                result.Response = new List<Models.Base.LookupModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);


        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCourseList()
        {
            var result = await _apiService.GetCourseList();
            if (result.Response == null)
            {
                result.Response = new List<Models.Base.LookupModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);


        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetElementTypeList()
        {
            var result = await _apiService.GetElementTypeList();
            if (result.Response == null)
            {
                result.Response = new List<Models.Base.LookupModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);


        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetEvaluationTypeList()
        {
            var result = await _apiService.GetEvaluationTypeList();
            if (result.Response == null)
            {
                result.Response = new List<Models.Base.LookupModel>();
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);


        }


        #endregion




        #region Notifications

        public async Task<ActionResult> GetPerformanceNotifications()
        {

            return null;

        }

        protected void StartPerformanceSystemHub()
        {
            Hubs.PMSHub.GetPerformanceNotifications();
        }

        #endregion


    }
}
