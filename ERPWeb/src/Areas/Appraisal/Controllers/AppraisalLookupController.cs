/*
 * Serves appraisal lookup lists as JSON for GET requests, reading each list from the injected
 * lookup service. Two of the lists are output-cached, and one action trims the element-type list
 * according to a configuration flag and a permission check.
 */
using Models.Appraisal;
using LookupModel = Models.Base.LookupModel;
using BLL.Appraisal;
using System;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalLookupController : global::ERPWeb.Controllers.BaseController
    {
        private readonly IAppraisalLookupAppService _lookupAppService;

        public AppraisalLookupController(IAppraisalLookupAppService lookupAppService)
        {
            _lookupAppService = lookupAppService;
        }

        /// <summary>
        /// The response is cached for 60 seconds, so changes to calculation methods can take up to
        /// a minute to appear.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetCalculationMethods()
        {
            var calculationMethods = _lookupAppService.GetCalculationMethods();
            return Json(calculationMethods, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60)]
        public JsonResult GetCategoryTypes()
        {
            var categoryTypes = _lookupAppService.GetCategoryTypes();
            return Json(categoryTypes, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Not output-cached, so each request goes to the service.
        /// </summary>
        public JsonResult GetElementTypes()
        {
            var elementTypes = _lookupAppService.GetElementTypes();
            return Json(elementTypes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetElementTypesKpi()
        {
            var elementTypes = _lookupAppService.GetElementTypes();
            // The second entry is removed only when the flag is true and the check passes; a list
            // of three then returns two. RemoveAt(1) throws if fewer than two entries come back.
            if (Convert.ToBoolean(Helper.CommonHelper.GetConfigParameter("APPKPIItemsOnlyForManagerCategories").ConfigValue) == true && CheckAuthorization(10077))
            {
                elementTypes.RemoveAt(1);
            }
            return Json(elementTypes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetEmployeeEvaluationStatus()
        {
            // Not cached.
            var status = _lookupAppService.GetEmployeeEvaluationStatus();
            return Json(status, JsonRequestBehavior.AllowGet);
        }
    }
}
