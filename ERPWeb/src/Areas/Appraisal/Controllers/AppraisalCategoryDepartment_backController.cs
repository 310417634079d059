/*
 * Maintains a department's appraisal categories keyed only by department code, with no evaluation
 * type or period. CategoryDepartment_Read lists a department's categories for a Kendo grid. Save
 * writes the posted list with SaveRange, treating a positive result as success. When auditing is
 * enabled, Save snapshots the department's rows before and after and hands them to a background
 * logging thread.
 */
using BLL.Appraisal;
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalCategoryDepartment_backController : BaseController
    {
        private readonly IAppraisalCategoryDepartmentAppService _appraisalCategoryDepartment;

        public AppraisalCategoryDepartment_backController(IAppraisalCategoryDepartmentAppService appraisalCategoryDepartment)
        {
            _appraisalCategoryDepartment = appraisalCategoryDepartment;
        }

        [Audit]
        public ActionResult Index()
        {
            // Without the appraisal category department setup permission the unauthorized view is
            // returned; otherwise the current year goes to ViewBag.
            if (!CheckAuthorization((int)SystemTransactions.Appraisal_Category_Department_Set_Up)) { return View(UnAuthorized); }
            ViewBag.Year = DateTime.Now.Year;
            return View();
        }


        #region GridMethod

        public ActionResult CategoryDepartment_Read([DataSourceRequest] DataSourceRequest request, string srchDepartmentCode)
        {
            // A missing department code yields an empty grid instead of a service call.
            if (string.IsNullOrEmpty(srchDepartmentCode))
            {
                return Json(new List<AppraisalCategoryDepartmentModel>(), JsonRequestBehavior.AllowGet);
            }
            var departmentCategories = _appraisalCategoryDepartment.GetAllByDepartment(CurrentLanguage, srchDepartmentCode);

            return Json(departmentCategories.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        #endregion


        #region Posting Methods
        [HttpPost]
        [JsonFilter(Param = "lstCategoryDepartment", JsonDataType = typeof(List<AppraisalCategoryDepartmentModel>))]
        public ActionResult Save(List<AppraisalCategoryDepartmentModel> lstCategoryDepartment)
        {
            // Saving requires its own permission, separate from the one for viewing the page.
            if (!CheckAuthorization((int)SystemTransactions.Save_Department_Appraisal_Category)) { return View(UnAuthorized); }

            try
            {
                IList<AppraisalCategoryDepartmentModel> oldEntityLst = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The department is taken from the first posted row, so all rows are expected
                    // to belong to one department; an empty list throws and ends in the
                    // GeneralError response. The before snapshot is read only when auditing is
                    // enabled.
                    oldEntityLst = _appraisalCategoryDepartment.GetAppraisalCategoryDepartmentLst(lstCategoryDepartment[0].DepartmentCode);                   
                }

                bool status;
                string msg;
                // SaveRange's result counts as success only when it is positive; zero or less
                // reports SaveFailed.
                if (_appraisalCategoryDepartment.SaveRange(lstCategoryDepartment) > 0)
                {
                    status = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    status = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                                                
                if (status && AppSettings.AuditingDataEnabled)
                {
                    // The department's rows are re-read after a successful save so the log holds
                    // what was actually stored.
                    IList<AppraisalCategoryDepartmentModel> newEntityLst = _appraisalCategoryDepartment.GetAppraisalCategoryDepartmentLst(lstCategoryDepartment[0].DepartmentCode);
                    LogDataSave(oldEntityLst, newEntityLst);
                }
               

                return Json(new { Status = status, Msg = msg });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Appraisal Category Department Error");
            }
            return Json(new { Status = false, Msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the audit entries on a background thread, using request, user and connection
        /// strings captured beforehand on the request thread.
        /// </summary>
        private void LogDataSave(IList<AppraisalCategoryDepartmentModel> oldEntityLst, IList<AppraisalCategoryDepartmentModel> newEntityLst)
        {   
            var request = HttpContext.Request;
            var loginCode = CurrentUser.UserCode;
            var configConStr = ConnectionString;
            var dbLoggingConStr = LoggingConnectionString;

            var myThread = new System.Threading.Thread(delegate ()
            {
                List<LoggingModel> logEntities = new List<LoggingModel>();
                
                // A null old list, which happens whenever auditing was off when Save started, logs
                // every new row as an insert.
                if (oldEntityLst == null)
                {
                    string remarks = "Inserting Appraisal Category Department";
                    string remarksAr = "إضافة فئة تقييم للإدارة";

                    foreach (var newEntity in newEntityLst)
                    {
                        logEntities.Add(new LoggingModel()
                        {
                            NewEntity = newEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }                    

                }
                else
                {
                    string remarks = "Updating Appraisal Category Department";
                    string remarksAr = "تعديل فئة تقييم الإدارة";
                    
                    // For an update, the replacement is recorded as an insert entry for each new
                    // row followed by a delete entry for each old row, all under the update
                    // remarks.
                    foreach (var newEntity in newEntityLst)
                    {
                        logEntities.Add(new LoggingModel()
                        {
                            NewEntity = newEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }

                    foreach (var oldEntity in oldEntityLst)
                    {
                        logEntities.Add(new LoggingModel()
                        {
                            OldEntity = oldEntity,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }

                }

                LogAsync(request, loginCode, SystemMenus.Appraisal_Category_Department_Set_Up, logEntities, configConStr, dbLoggingConStr);
            });

            // A background thread does not hold up the response or keep the process alive.
            myThread.IsBackground = true;
            myThread.Start();

        }
        #endregion

    }
}
