/*
 * Shows the courses required for positions: an index view and a grid read that fetches the
 * matching position course requests from the training API service. The grid read then pages that
 * list in memory for the Kendo grid.
 */
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Controllers;

using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

using Models.Training;
using Models.Training.Resources;
using DALTATO.Integration.Dto;

using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Training.Controllers
{
    /// <summary>
    /// Required Position Courses Controller
    /// </summary>
    public class RequiredPositionCoursesController : BaseController
    {
        private readonly IApiTrainingService _apiService;

        #region " --- Constructors --- "

        public RequiredPositionCoursesController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }

        #endregion
        #region " --- Actions --- "

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24087 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 24087 })]
        public async Task<ActionResult> GetRequiredPositionCourses_Read([DataSourceRequest] DataSourceRequest request, RequiredPositionCoursesSearch search)
        {
            WebApiResponse<List<PositionCourseRequestsModel>> posCoursesResult = await _apiService.GetRequiredPositionCourses_Read(search);
            // A null Response is replaced by an empty list before the success check, so a
            // succeeded call with no body still yields an empty grid. No paging from the grid
            // request is attached to the search here; ToDataSourceResult applies it below over the
            // whole returned list.
            List<PositionCourseRequestsModel> posCourses = posCoursesResult.Response ?? new List<PositionCourseRequestsModel>();
            
            if (!posCoursesResult.IsSucceded)
            {
                return ResponseFailedMessage<TrainingCommonRes>(posCoursesResult.Message, posCoursesResult.StatusCode);
            }

            return Json(posCourses.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);       
        }
        
        #endregion
    }

}
