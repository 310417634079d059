/*
 * Manages the branches of a client and shows each branch's application settings, behind the
 * session flag that the client login sets. Index and the GET Save redirect to the client login
 * page when that flag is missing. POST Save and Delete call the client repository and treat a
 * positive returned count as success; exceptions are logged and answered with a general error. The
 * settings grid lists every known setting except id 6, filling in the selected branch's value
 * where one exists.
 */
#region uses

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

using DALTATOWebClients;
using global::Models.DALTATOWebClients;
using BLL.Base;
using global::Models.Base.Resources;
#endregion

namespace ERPWeb.Controllers
{   
	public class ClientBranchController : DALTATOBaseController
    {
        #region Methods
        #region Index
        [Audit]
        public ActionResult Index(int clientCode)
        {
            // The DALTATOClient flag is set by ClientController's login POST; without it the user
            // is sent back to that login page.
            if (Session["DALTATOClient"] == null)
                return RedirectToAction("Index", "Client");

            ViewBag.ClientCode = clientCode;

            return View();
        }
        #endregion
        #region Grid Branch

        /// <summary>
        /// The repository takes the client code as a string, hence the conversion.
        /// </summary>
        public ActionResult gridBranch_Read([DataSourceRequest] DataSourceRequest request, int clientCode)
        {
            List<BranchModel> list = new ErpClientRepository(AppConnectionString).GetBranchListByClientCode(clientCode.ToString());
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        public ActionResult Save(int? id, int clientCode)
        {
            if (Session["DALTATOClient"] == null)
                return RedirectToAction("Index", "Client");

            BranchModel model;
            ErpClientRepository repository = new ErpClientRepository(AppConnectionString);
            // A supplied id loads that branch for editing; otherwise a new branch is pre-bound to
            // clientCode so the saved row belongs to that client.
            if (id.HasValue)
            {
                model = repository.GetBranchByCode(id.Value);
            }
            else
            {
                model = new BranchModel();
                model.ClientCode = clientCode;
            }
            return View("Save", model);
        }

        [HttpPost]
        public ActionResult Save(BranchModel model)
        {

            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });

            ErpClientRepository repository = new ErpClientRepository(AppConnectionString);
            try
            {
                int saveResault;
                // A BranchId on the posted model selects edit and its absence selects add; the
                // returned count then decides success when greater than zero.
                if (model.BranchId.HasValue)
                {
                    saveResault = repository.EditBranch(model);
                }
                else
                {
                    saveResault = repository.AddBranch(model);
                }

                bool resualt;
                string msg;
                if (saveResault > 0)
                {
                    resualt = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }

                else
                {
                    resualt = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                return Json(new { result = resualt, msg = msg });
            }
        
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Branch Error");
            }

            return Json(new { result = false, msg = ValidationMessageRes.GeneralError});


        }
        #endregion
        #region Delete
        [HttpPost]
        public ActionResult Delete(int id)
        {

            try
            {
                ErpClientRepository repository = new ErpClientRepository(AppConnectionString);
                if (repository.DeleteBranch(id) > 0)
                {
                    bool resualt = true;
                    string msg = ValidationMessageRes.DeleteSuccess;
                    return Json(new { result = resualt, msg = msg });
                }
                else
                {
                    bool resualt = false;
                    string msg = ValidationMessageRes.DeleteFailed;
                    return Json(new { result = resualt, msg = msg });
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Branch Error");
            }
            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Grid AppSetting

        /// <summary>
        /// Builds one row per known setting so the grid lists every setting even when the branch
        /// has stored no value for it.
        /// </summary>
        public ActionResult gridAppSetting_Read([DataSourceRequest] DataSourceRequest request, int? branchId)
        {
            ErpClientRepository repository = new ErpClientRepository(AppConnectionString);

            List<AppSettingModel> clientAppSetting = new List<AppSettingModel>();

            // Branch values are only fetched for a positive branchId; null, zero or negative leave
            // the list empty, so every value comes back null.
            if (branchId.HasValue)
                if (branchId > 0)
                    clientAppSetting = repository.GetAppSettingByBranchCode(branchId.Value);

            // Setting id 6 is excluded from the grid for every branch.
            List<AppSettingModel> branchAppSetting = repository
                .GetAllAppSetting()
                .Where(p => p.AppSettingId != 6)
                .ToList();

            List<AppSettingModel> result = new List<AppSettingModel>();

            foreach (AppSettingModel appSetting in branchAppSetting)
            {
                // Each value comes from the branch's first entry with the same AppSettingId, or
                // null when there is none; settings 1, 2, 3 with only 2 stored yield null, its
                // value, null.
                result.Add(
                    new AppSettingModel
                    {
                        AppSettingId = appSetting.AppSettingId,
                        KeySetting = appSetting.KeySetting,
                        KeyHint = appSetting.KeyHint,
                        ValueSetting = clientAppSetting.FirstOrDefault(p => p.AppSettingId == appSetting.AppSettingId)?.ValueSetting
                    }
                    );
            }


            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #endregion
    }
}
