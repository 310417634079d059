/*
 * Supplies the fixed training lookup lists as JSON: course plan statuses, registration statuses
 * and semester types. Each action makes one call to the training API service and returns its
 * response unchanged. On failure it passes the service's message and status code to the base
 * failure helper.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;

using BLL.Base;

using ERPWeb.Areas.Training.IServices;
using ERPWeb.Common;
using ERPWeb.Controllers;

using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Collections.Generic;

namespace ERPWeb.Areas.Training.Controllers
{
    /// <summary>
    /// Training List Controller
    /// </summary>
    public class CommonListController : BaseController
    {
        /// <summary>
        /// Only dependency; each action reads one list from it and holds nothing between requests.
        /// </summary>
        private readonly IApiTrainingService _apiService;

        #region " --- Constructors --- "

        public CommonListController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }

        #endregion

        #region " --- Actions --- "

        #region " --- GetCoursePlanStatus --- "
        /// <summary>
        /// Duration int.MaxValue with client location tells the browser to keep the response for
        /// about 68 years. A changed status list therefore only reaches a user whose browser cache
        /// is cleared or bypassed, and the same holds for the two actions below.
        /// </summary>
        [OutputCache(Duration = int.MaxValue, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCoursePlanStatus()
        {
            var resultResponse = await _apiService.GetCoursePlanStatus();
            if (!resultResponse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
            }
            // AllowGet is needed because these lists are requested by GET, which MVC otherwise
            // refuses for JSON results.
            return Json(resultResponse.Response, JsonRequestBehavior.AllowGet);
        }
    #endregion

        #region " --- GetRegistrationStatus --- "
        [OutputCache(Duration = int.MaxValue, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetRegistrationStatus()
        {
            var resultResponse = await _apiService.GetRegistrationStatus();
            if (!resultResponse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
            }
            return Json(resultResponse.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region " --- GetSemesterType --- "
        [OutputCache(Duration = int.MaxValue, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSemesterType()
        {
            var resultResponse = await _apiService.GetSemesterType();
            if (!resultResponse.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(resultResponse.Message, resultResponse.StatusCode);
            }
            return Json(resultResponse.Response, JsonRequestBehavior.AllowGet);
        }
        
        #endregion

        #endregion
    }

    

}
