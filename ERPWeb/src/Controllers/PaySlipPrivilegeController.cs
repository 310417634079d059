/*
 * Manages payslip privileges per security user. Index lists the security groups available to the
 * current user. Save creates or updates one user's salary type and level list.
 * GetPaySlipPrivilegeSelect returns the stored values so the page can show them, and
 * GetSalaryTypes supplies the salary type choices. Save looks up the user's existing record first
 * and uses that lookup to choose between the edit and insert repository calls.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Web;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System.Data;
using System.Data.SqlClient;
using BLL.Attendance;
using Models.Attendance;
using BLL.Payroll;
using Models.WorkFlow;
using BLL.Extra;
using Models.AdminComm;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;


/// <summary>
/// PaySliP Permission controller class
/// </summary>
namespace ERPWeb.Controllers
{
    public class PaySlipPrivilegeController : BaseController
    {
        #region CRUD Opreation
        /// <summary>
        /// PaySliP Privilege Index Page
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // Index and Save are both gated by permission 15305.
            if (!base.CheckAuthorization(15305))
                return View(UnAuthorized);
            

            var SecurityUserRepo = new SecurityGroupRepository(ConnectionString, CurrentLanguage);

            ViewBag.Groups = SecurityUserRepo.GetAll(CurrentUser.UserCode);

            return View();
        }


        /// <summary>
        /// Save PaySliP Privilege
        /// </summary>
        [HttpPost]
        public ActionResult Save(int securityUserCode, int salaryTypeCode, List<PaySlipPrivilegeLevelsModel> levelsCodeList)
        {
            // A failed check in Save returns a JSON failure rather than the UnAuthorized view,
            // matching the reply shape the caller reads.
            if (!base.CheckAuthorization(15305))
                return Json(new { success = false, message = ValidationMessageRes.SaveFailed });

            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            var repo = new PaySlipPrivilegeRepository(ConnectionString, CurrentLanguage);
            try
            {
                var model = new PaySlipPrivilegeModel();
                #region Edit PaySliP Classifications

                // Records are keyed by security user code. When one exists, its id, creation date
                // and creator are carried into the model, so the edit keeps them and only the
                // modify fields are new.
                var existPaySlipPrivilege = repo.GetByUserCode(securityUserCode);
                int OperationResult;
                if (existPaySlipPrivilege != null)
                {
                    model.SecurityUserCode = securityUserCode;
                    model.SalaryTypeCode = salaryTypeCode;
                    model.PaySlipPrivilegeLevels = levelsCodeList;
                    model.ModifyDate = GetClientDateTime(DateTime.UtcNow); 
                    model.ModifyBy = CurrentUser.UserCode;

                    model.PaySlipPrivilegeId = existPaySlipPrivilege.PaySlipPrivilegeId;
                    model.CreationDate = existPaySlipPrivilege.CreationDate;
                    model.CreatedBy = existPaySlipPrivilege.CreatedBy;

                    OperationResult = repo.EditPaySlipPrivilege(model);
                }
                #endregion

                #region Add PaySliP Classifications
                else
                {
                    model.SecurityUserCode = securityUserCode;
                    model.SalaryTypeCode = salaryTypeCode;
                    model.PaySlipPrivilegeLevels = levelsCodeList;
                    // A new record gets creation fields only; the level list is passed both as an
                    // argument and on the model.
                    model.CreationDate = GetClientDateTime(DateTime.UtcNow); 
                    model.CreatedBy = CurrentUser.UserCode;

                    OperationResult = repo.SavePaySlipPrivilege(model.PaySlipPrivilegeLevels, model);
                }
                #endregion

                // Either repository call's result is treated as success when positive; zero or
                // less yields SaveFailed.
                if (OperationResult > 0)
                {

                    var success = true;
                    var message = ValidationMessageRes.SaveSuccess;

                    return Json(new { success, message });
                }

                return Json(new { success = false, message = ValidationMessageRes.SaveFailed });


            }
            catch (Exception ex)
            {
                // Any exception is logged and answered with GeneralError, so the caller never
                // receives the exception itself.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save    PaySlip Privilege Error");

                return Json(new { success = false, message = ValidationMessageRes.GeneralError });

            }
        }




        #endregion




        public ActionResult GetPaySlipPrivilegeSelect(int? securityUserCode)
        {

            var repo = new PaySlipPrivilegeRepository(ConnectionString, CurrentLanguage);
            // A null code is looked up as 0. With no record the reply is JSON null; otherwise it
            // carries SalaryTypeCode and the level codes, so levels with codes 2 and 7 give levels
            // [2, 7].
            var model = repo.GetByUserCode(securityUserCode.GetValueOrDefault());

            if (model == null)

                return Json(null, JsonRequestBehavior.AllowGet);
            else
             
                return Json(new { SalaryTypeCode = model.SalaryTypeCode, levels = model.PaySlipPrivilegeLevels.Select(x => x.LevelCode).ToList()}, JsonRequestBehavior.AllowGet);
        }




        #region Triggers
        public JsonResult GetSalaryTypes()
        {

            // Static repository call; AllowGet lets a GET request receive the JSON.
            var data = PaySlipPrivilegeRepository.GetSalaryTypes();
            return Json(data, JsonRequestBehavior.AllowGet);
        }


        #endregion



    }
}
