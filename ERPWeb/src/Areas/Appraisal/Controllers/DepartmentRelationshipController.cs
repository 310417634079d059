/*
 * Serves the department relationship setup screen, which links sections of one department to
 * sections of a related department. The grid read action lists the related department's sections
 * and marks those already linked to a chosen section. Save replaces the link set for a department
 * pair with the posted list and, when data auditing is on, snapshots the relationship before and
 * after and logs both on a background thread. GetRelatedDepartment feeds a department drop-down
 * with the departments linked to a given one.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class DepartmentRelationshipController : BaseController
    {
        private readonly IDepartmentRelationshipAppService _departmentRelationship;

        public DepartmentRelationshipController(IDepartmentRelationshipAppService departmentRelationship)
        {
            _departmentRelationship = departmentRelationship;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SystemTransactions.Department_Relationship_Set_Up)) { return View(UnAuthorized); }
            return View();
        }

        #region GridMethod

        /// <summary>
        /// All three codes are required; if any is null or empty the grid gets an empty list.
        /// Sections are loaded for the current user's location within the related department.
        /// </summary>
        public ActionResult SectionRelationship_Read([DataSourceRequest] DataSourceRequest request, string departmentCode, string relatedDepartmentCode, string sectionCode)
        {
            List<SectionRelationshipModel> lst = new List<SectionRelationshipModel>();
            if (!string.IsNullOrEmpty(departmentCode) && !string.IsNullOrEmpty(relatedDepartmentCode) && !string.IsNullOrEmpty(sectionCode))
            {
                var repo = new SectionRepository(ConnectionString, CurrentLanguage);
                List<SectionModel> sections = repo.GetSections(CurrentUser.LocationCode, relatedDepartmentCode);
                var departmentRelationship = _departmentRelationship.GetByDepartment(departmentCode, relatedDepartmentCode);
                foreach (SectionModel section in sections)
                {
                    // A section is marked selected if any stored pair joins it and sectionCode in
                    // either direction; with sectionCode S1 and section R2, both the pair (R2, S1)
                    // and the pair (S1, R2) match. The name follows the current language.
                    lst.Add(new SectionRelationshipModel
                    {
                        RelatedSectionCode = section.SectionCode,
                        RelatedSectionName = CurrentLanguage == Languages.Arabic ? section.Arabic_Name : section.Name,
                        IsSelected = departmentRelationship != null && departmentRelationship.SectionRelationships.Any(p => (p.SectionCode == section.SectionCode || p.RelatedSectionCode == section.SectionCode) && (p.SectionCode == sectionCode || p.RelatedSectionCode == sectionCode))
                    });
                }
            }
            return Json(lst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Posting Methods
        [HttpPost]
        [JsonFilter(Param = "sectionRelationshipLst", JsonDataType = typeof(List<SectionRelationshipModel>))]
        public ActionResult Save(List<SectionRelationshipModel> sectionRelationshipLst, string departmentCode, string relatedDepartmentCode)
        {
            if (!CheckAuthorization((int)SystemTransactions.Save_Department_Relationship_Set_Up)) { return View(UnAuthorized); }
            try
            {
                var d = GetClientDateTime(DateTime.UtcNow);
                // The model is built from the request parameters; only the Created fields are
                // stamped, using client time and its Hijri form.
                DepartmentRelationshipModel model = new DepartmentRelationshipModel();
                model.DepartmentCode = departmentCode;
                model.RelatedDepartmentCode = relatedDepartmentCode;
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = d;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(d);
                model.SectionRelationships = sectionRelationshipLst;

                DepartmentRelationshipModel oldEntitie = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    // The prior relationship has to be read before Save overwrites it; it stays
                    // null when auditing is off.
                    oldEntitie= _departmentRelationship.GetByDepartment(model.DepartmentCode, model.RelatedDepartmentCode);
                }

                bool status;
                string msg;
                // Any result above zero counts as success; otherwise SaveFailed is returned.
                if (_departmentRelationship.Save(model) > 0)
                {
                    status= true;
                    msg= ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        DepartmentRelationshipModel newEntitie = _departmentRelationship.GetByDepartment(model.RelatedDepartmentCode, model.DepartmentCode);
                        LogDataSave(oldEntitie, newEntitie);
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
                // The exception is logged, and the general error response below is returned.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Department Relationships Error");
            }
            return Json(new { Status = false, Msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Always writes two entries, an insert carrying the new snapshot and a delete carrying the
        /// old one, even when the old snapshot is null.
        /// </summary>
        private void LogDataSave(DepartmentRelationshipModel oldEntitie, DepartmentRelationshipModel newEntitie)
        {
            // Values are captured on the request thread before the background thread starts, so
            // the delegate does not read controller members later.
            var request = HttpContext.Request;
            var loginCode = CurrentUser.UserCode;
            var configConStr = ConnectionString;
            var dbLoggingConStr = LoggingConnectionString;

            var myThread = new System.Threading.Thread(delegate ()
            {
                List<LoggingModel> logEntities = new List<LoggingModel>();
                string remarks = "Saving Department Relationships";
                string remarksAr = "حفظ العلاقات بين الإدارات";
                logEntities.Add(new LoggingModel()
                {
                    NewEntity = newEntitie,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Insert
                });

                logEntities.Add(new LoggingModel()
                {
                    OldEntity = oldEntitie,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, loginCode, SystemMenus.Department_Relationship_Set_Up, logEntities, configConStr, dbLoggingConStr);
            });

            // A background thread does not keep the process alive, and the response does not wait
            // for logging.
            myThread.IsBackground = true;
            myThread.Start();

        }
        #endregion

        #region Comman Methods

        /// <summary>
        /// Gets the codes of departments related to departmentCode, then loads them as department
        /// models with name-with-code display text for a drop-down.
        /// </summary>
        public JsonResult GetRelatedDepartment(string departmentCode)
        {
            var departmentCodes = _departmentRelationship.GetRelatedDepartmentLst(departmentCode);
            DepartmentRepository departmentRepository = new DepartmentRepository(ConnectionString, CurrentLanguage);
            List<DepartmentModel> result = departmentRepository.GetUserDepartments(departmentCodes, "", DropDownTextKinds.NameWithCode);
            return Json(result,JsonRequestBehavior.AllowGet);

        }
        #endregion
    }
}
