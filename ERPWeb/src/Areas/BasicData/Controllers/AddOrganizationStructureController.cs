/*
 * Serves a page and a post action that run a server-side save of the added organization structure
 * through the basic-data API service. Each construction of the controller writes a fixed menu code
 * into session. Index admits only users whose IsDALTATO flag is set. The save passes the service
 * the current user, the client time in both Gregorian and Hijri form, a location-mandatory config
 * flag and a ten-minute timeout.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.BasicData.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class AddOrganizationStructureController : BaseController
    {
        
        private readonly IApiBasicDataService _apiBasicDataService;

        public AddOrganizationStructureController(IApiBasicDataService apiBasicDataService)
        {
            _apiBasicDataService = apiBasicDataService;
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 248.ToString();
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CurrentUser.IsDALTATO) return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// 660000 ms is eleven minutes, one minute longer than the ten-minute timeout handed to the
        /// service, so the service's limit runs out before the action's.
        /// </summary>
        [HttpPost]
        [AsyncTimeout(660000)]
        public async Task<ActionResult> SaveAddOrgStructure()
        {
            try
            {
                var clientTime = GetClientDateTime(DateTime.UtcNow);
                var configLandMandatory =
                    Convert.ToBoolean(CommonHelper.GetConfigParameter("LocationManadatory").ConfigValue);
                var timeout = TimeSpan.FromMinutes(10);

                var response =await _apiBasicDataService.SaveAddOrgStructure(CurrentUser.UserCode,
                    DateUtilities.ConvertDateToHijri(clientTime, 0), clientTime, configLandMandatory, timeout);

                return response.IsSucceded
                    ? Json(new {success = true, Message = ValidationMessageRes.SaveSuccess},
                        JsonRequestBehavior.AllowGet)
                    : ResponseFailedMessage<AddOrgStructureRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // An exception whose message matches this text exactly is reported as success with
                // a message of its own instead of as an error; any other exception is logged and
                // falls through to the general error below.
                if (ex.Message == "A task was canceled.")
                    return Json(new
                    {
                        success = true,
                        Message = OrganizationStructureRes.SaveSuccessAndsomeOperationsUnderAddition
                    }, JsonRequestBehavior.AllowGet);

                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Add Organization Structure Error", false);
            }

            return Json(new {success = false, Message = ValidationMessageRes.GeneralError});
        }
    }
}
