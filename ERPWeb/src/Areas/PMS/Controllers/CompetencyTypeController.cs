using Models.Base;
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using ERPWeb.Controllers;
using ERPWeb.Areas.PMS.IServices;
using Models.Base.Resources;
using BLL.Base;

namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// متحكم خاص بأنواع مهارات التقييم السنوي
    /// </summary>
    public class CompetencyTypeController : BaseController
    {
        private readonly IApiPerformanceSystemService _apiService;

        public CompetencyTypeController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        #region CompetencyType
        /// <summary>
        ///أنواع مهارات التقييم السنوي ندخل من خلالها الى الشاشة الرئيسية
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26037 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }


        /// <summary>
        /// جلب بيانات أنواع مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="request"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26037 })]
        public async Task<ActionResult> CompetencyType_Read([DataSourceRequest] DataSourceRequest request, PerformanceCommonSearchModel search)
        {
            // Paging, sorting and filtering are done by the service, not in memory.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null response becomes an empty page, so the grid shows no rows.
            var data = (await _apiService.GetCompetencyTypes_Read(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<CompetencyTypeModel>();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// حفظ بيانات أنواع مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بنوع مهارة التقييم السنوي</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26039, 26038 })]
        public async Task<ActionResult> Save(int? id)
        {
            CompetencyTypeModel model;
            // A value for id loads the existing type for editing. No value starts a blank type to
            // add.
            if (id.HasValue)
            {           
                var result = await _apiService.GetCompetencyType(id);
                // If the lookup fails, the service's message and status code are returned instead
                // of the form.
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new CompetencyTypeModel();
            }

            // Ajax calls get only the partial view for a popup. Normal navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// حفظ بيانات أنواع مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="model">أنواع مهارات التقييم السنوي التي يجب حفظ بياناتها</param> 
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26039, 26041 })]
        public async Task<ActionResult> Save(CompetencyTypeModel model)
        {
            // Validation errors go back as JSON before the service is called.
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = GetModelError() });

            try
            {
                // A non-null CompetencyTypeCode means edit, and a null code means add, so the
                // client must send the code only for existing types.
                if (model.CompetencyTypeCode != null)
                {

                    var EditResult = await _apiService.EditCompetencyType(model);

                    return EditResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(EditResult.Message, EditResult.StatusCode);
                }
                else
                {
                    var AddResult = await _apiService.AddCompetencyType(model);

                    return AddResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(AddResult.Message, AddResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, and the caller gets the general error response
                // that follows.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Competency Type Error");
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف بيانات أنواع مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بنوع مهارة التقييم السنوي</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26040 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service decides whether the type can be removed. Its message and status code
                // are passed back on failure.
                var DeleteResult = await _apiService.RemoveCompetencyType(id);

                return DeleteResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(DeleteResult.Message, DeleteResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Competency Type Error");
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// عرض بيانات نوع مهارة تقييم سنويي محدد
        /// </summary>
        /// <param name="id">الكود الخاص بنوع مهارة التقييم السنوي</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26039 })]
        public async Task<ActionResult> Details(int id)
        {
            // Success is not checked, so the view can receive a null model.
            var result = await _apiService.GetCompetencyTypeDetails(id);
            var model = result.Response;
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// جلب قائمة أنواع تقييمية
        /// </summary>
        /// <returns>قائمة أنواع تقييمية</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompetencyTypeList()
        {
            var result = await _apiService.GetCompetencyTypeList();
            var data = result.Response ?? new List<CompetencyTypeModel>();


            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// جلب قائمة قواعد شرطية
        /// </summary>
        /// <returns> قائمة قواعد شرطية</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompetencyRuleList()
        {
            var result = await _apiService.GetCompetencyRuleList();
            var data = result.Response ?? new List<CompetencyRuleModel>();


            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        ///  جلب قائمة فئات المهارات التقييمية وقواعدها النظامية وأنواع مهارات التقييم السنوي وشرطها والمؤشرات الخاصة بها
        /// </summary>
        /// <returns>قائمة فئات المهارات التقييمية</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompetencyTypeWithRuleIndicatorsList()
        {
            var result = await _apiService.GetCompetencyTypeWithRuleIndicatorsList();
            var data = result.Response ?? new List<CompetencyTypeModel>();


            return Json(data, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
