/*
 * Shows how appraisal competency settings apply to employees under one appraisal setting detail.
 * Index decrypts that detail's code from the link and hands it to the view. The grid read lists
 * the employees for that code, and a second action renders one employee's weighted competency
 * levels as a partial view. Both data actions call the injected API service and then attach
 * employee images through GetEmployeeImage.
 */
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// متحكم خاص بعرض إعدادات مهارات التقييم للموظفين
    /// </summary>
    public class CompetencySettingShowEmployeeController : BaseController
    {
        private readonly IApiPerformanceSystemService _apiService;

        public CompetencySettingShowEmployeeController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }
      
        #region Competency

        /// <summary>
        /// مهارات التقييم السنوي ندخل من خلالها الى الشاشة الرئيسية
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26123 })]
        [Audit]
        public ActionResult Index(string strAppraisalSettingDetailCode)
        {
            // The code arrives in the link as an encrypted string and is decrypted to the integer
            // that the API calls take.
            int intAppraisalSettingDetailCode = GetDecryptedParam(strAppraisalSettingDetailCode);

            // Put in ViewBag so the page has the plain code that the data actions below take as
            // appraisalSettingDetailCode.
            ViewBag.appraisalSettingDetailCode = intAppraisalSettingDetailCode;

            return View();
        }

        /// <summary>
        /// Fetches the whole list, fills in images with one awaited call per employee, then lets
        /// ToDataSourceResult page, sort and filter in memory; images are therefore loaded for
        /// every row, not only for the page shown.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26123 })]
        public async Task<ActionResult> GetAllCompetencySettingShowEmployeeSearch_Read([DataSourceRequest] DataSourceRequest request, int appraisalSettingDetailCode)
        {
            List<CompetencySettingShowEmployeeGridModel> result = (await _apiService.GetAllCompetencySettingShowEmployeeSearch(appraisalSettingDetailCode)).Response ?? new List<CompetencySettingShowEmployeeGridModel>();

            foreach (var item in result)
            {
                item.UserImage = await GetEmployeeImage(item.EmployeeCode);
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// جلب قائمة مستويات التقييم المهاري الموزونة لموظف
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26123 })]
        public async Task<ActionResult> GetCompetencySettingEmployee(int appraisalSettingDetailCode,int employeeCode)
        {
            // A null Response yields an empty master model, and its EmployeeCode is still passed
            // to GetEmployeeImage on the next line.
            CompetencySettingShowEmployeeMasterModel model = (await _apiService.GetCompetencySettingEmployee(appraisalSettingDetailCode,employeeCode)).Response ?? new CompetencySettingShowEmployeeMasterModel();
            model.UserImage = await GetEmployeeImage(model.EmployeeCode);

            return PartialView("_CompetencySettingEmployee", model);
        }

        #endregion

    }
}
