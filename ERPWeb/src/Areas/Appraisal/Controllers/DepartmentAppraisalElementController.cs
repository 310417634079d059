/*
 * Serves the department appraisal element setup screen with an index page, a Kendo grid read
 * action and a JSON save action. The read action widens an empty section filter to every section
 * of the chosen department before it queries the app service. Save passes through authorization,
 * model state and the service's element-count check, stamps the audit fields with client time,
 * then saves. When data auditing is on, Save takes a snapshot before and after saving and passes
 * both to LogDataSave, which writes the audit entries on a background thread.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Appraisal.Resources;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class DepartmentAppraisalElementController : BaseController
    {
        /// <summary>
        /// Injected app service that the grid read and save actions use for querying, validating,
        /// saving and taking audit snapshots.
        /// </summary>
        private readonly IDepartmentAppraisalElementAppService _departmentAppraisalElement;

        public DepartmentAppraisalElementController (IDepartmentAppraisalElementAppService departmentAppraisalElement)
        {
            _departmentAppraisalElement = departmentAppraisalElement;
        }

        [Audit]
        public ActionResult Index()
        {
            // Users without this transaction right get the UnAuthorized view instead of the page,
            // and ViewBag.Year gives the view the server's current year.
            if (!CheckAuthorization((int)SystemTransactions.Department_Appraisal_Element_Set_Up)) { return View(UnAuthorized); }
            ViewBag.Year = DateTime.Now.Year;
            return View();
        }

        #region GridMethod

        public ActionResult DepartmentAppraisalElement_Read([DataSourceRequest] DataSourceRequest request,DepartmentAppraisalElementModel search)
        {
            // A category code of zero means no category was chosen, so the grid gets an empty JSON
            // array and the service is never called.
            if(search.AppraisalCategoryCode == 0)
            {
                return Json(new List<DepartmentAppraisalElementDetailModel>(), JsonRequestBehavior.AllowGet);
            }

            // If a department is given but no section is, SectionCodesList is filled with all of
            // that department's section codes, so the search covers the whole department rather
            // than one section.
            if(string.IsNullOrEmpty(search.SectionCode) && !string.IsNullOrEmpty(search.DepartmentCode))
            {
                SectionRepository sectionRepository = new SectionRepository(ConnectionString, CurrentLanguage);
                search.SectionCodesList= sectionRepository.GetSectionCodes(search.DepartmentCode);
            }

            var result = _departmentAppraisalElement.GetDepartmentAppraisalElements(CurrentLanguage, search);
            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // list the service returned.
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        #endregion

        #region Posting Methods
        [HttpPost]
        public ActionResult Save(DepartmentAppraisalElementModel model)
        {
            if (!CheckAuthorization((int)SystemTransactions.Save_Department_Appraisal_Element_Set_Up)) { return View(UnAuthorized); }
            if (ModelState.IsValid)
            {
               // The service returns 1 when the elements are valid, -2 when there are too few
               // competency elements and -1 when there are too few KPI elements for the category;
               // any other value, such as 0, gets the general error message.
               int validatationResult= _departmentAppraisalElement.ValidateDepartmentAppraisalElements(model);
                if (validatationResult== -2)
                {
                    return Json(new { Status = false, Msg = DepartmentAppraisalElementRes.MsgCompetencyElementsLessThanMinForAppraisalCategory });
                }
                else if (validatationResult == -1)
                {
                    return Json(new { Status = false, Msg = DepartmentAppraisalElementRes.MsgKpiElementsLessThanMinForAppraisalCategory });
                }else if(validatationResult != 1)
                {
                    return Json(new { Status = false, Msg = ValidationMessageRes.GeneralError });
                }

                try
                {
                    // The old snapshot has to be read before the save, because afterwards the
                    // stored rows already match the model; it stays null when auditing is off.
                    DepartmentAppraisalElementModel oldEntity = null;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        oldEntity = _departmentAppraisalElement.GetDepartmentAppraisalElementsForLog(model);
                    }

                    // The client time is taken once, so the creation and modification fields and
                    // their Hijri forms all hold the same instant; every save sets both the
                    // Created and the Modified fields.
                    var d = GetClientDateTime(DateTime.UtcNow);                   
                    model.CreatedBy = CurrentUser.UserCode;
                    model.CreationDate = d;
                    model.CreationDateHijri = DateUtilities.ConvertDateToHijri(d);
                    model.ModifiedBy = CurrentUser.UserCode;
                    model.ModificationDate = d;
                    model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(d);

                    bool status;
                    string msg;

                    // Any result above zero counts as success, and zero or a negative value
                    // reports SaveFailed.
                    if (_departmentAppraisalElement.SaveDepartmentAppraisalElements(model) > 0)
                    {
                        status = true;
                        msg = ValidationMessageRes.SaveSuccess;
                        if (AppSettings.AuditingDataEnabled)
                        {
                            // The post-save snapshot is read back from storage, so the log records
                            // what was actually stored and not the posted model.
                            DepartmentAppraisalElementModel newEntity = _departmentAppraisalElement.GetDepartmentAppraisalElementsForLog(model);
                            LogDataSave(oldEntity, newEntity);
                        }
                    }
                    else
                    {
                        status = false;
                        msg = ValidationMessageRes.SaveFailed;
                    }

                    return Json(new { Status = status, Msg = msg });


                }
                catch (Exception ex)
                {
                    // The exception is only logged, and control falls through to the general error
                    // response at the end of the method.
                    BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Department Appraisal Elements Error");
                }
            }
            else
            {
                //error in validation
                return Json(new { Status = false, Msg = GetModelError() });
            }
            return Json(new { Status = false, Msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the audit entries from the two snapshots and writes them on a background thread
        /// so the JSON response does not wait for logging.
        /// </summary>
        private void LogDataSave(DepartmentAppraisalElementModel oldEntity, DepartmentAppraisalElementModel newEntity)
        {
            // Request, user and connection strings are read on the request thread and captured in
            // locals, so the thread uses these values rather than reading controller members
            // later.
            var request = HttpContext.Request;
            var loginCode = CurrentUser.UserCode;
            var configConStr = ConnectionString;
            var dbLoggingConStr = LoggingConnectionString;

            var myThread = new System.Threading.Thread(delegate ()
            {
                List<LoggingModel> logEntities = new List<LoggingModel>();

                // With no prior snapshot, the whole new model is logged as a single insert entry.
                if (oldEntity == null)
                {
                    logEntities.Add(new LoggingModel()
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Department Appraisal Elements",
                        RemarksAr = "إضافة عناصر التقييم للإدارة",
                        AuditType = AuditTypes.Insert
                    });


                }
                else
                {
                    // An update is logged detail by detail: each new detail as an insert and each
                    // old detail as a delete, so 3 new and 2 old details give 5 entries.
                    string remarks = "Updating Department Appraisal Elements";
                    string remarksAr = "تعديل عناصر التقييم للإدارة";

                    foreach (var detail in newEntity.DepartmentAppraisalElementDetails)
                    {
                        logEntities.Add(new LoggingModel()
                        {
                            NewEntity = detail,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Insert
                        });
                    }

                    foreach (var detail in oldEntity.DepartmentAppraisalElementDetails)
                    {
                        logEntities.Add(new LoggingModel()
                        {
                            OldEntity = detail,
                            Remarks = remarks,
                            RemarksAr = remarksAr,
                            AuditType = AuditTypes.Delete
                        });
                    }
                }


                LogAsync(request, loginCode, SystemMenus.Department_Appraisal_Element_Set_Up, logEntities, configConStr, dbLoggingConStr);
            });

            // A background thread does not keep the process alive when it shuts down.
            myThread.IsBackground = true;
            myThread.Start();

        }



        #endregion


    }
}
