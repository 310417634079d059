/*
 * Provides the login gate and the create, edit and delete screens for client records. The
 * anonymous POST Index compares the submitted credentials with fixed values and sets or clears the
 * DALTATOClient session flag. Clients, the GET Save here and the branch screens check that flag
 * before rendering. Saving and deleting go through the client repository, where a positive return
 * counts as success, and exceptions are logged and reported as a general error.
 */
#region uses

using System;
using System.Collections.Generic;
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
	public class ClientController : DALTATOBaseController
    {
        #region Methods
        #region Index
        [Audit]
        public ActionResult Index()
        {
            BranchModel branchModel = new BranchModel();
            return View();
        }

        [HttpPost]
        [AllowAnonymous]
        public ActionResult Index(string userName, string password)
        {
            // The user name is compared case-insensitively by lowering both sides, the password
            // exactly; a failed attempt also clears any earlier flag, so a wrong login ends the
            // session's access.
            if (userName.ToLower() == "DALTATO".ToLower() && password == "<client-admin-password>")
            {
                Session["DALTATOClient"] = true;
                return Json(new { result = true, msg = "" });
            }
            else
            {
                Session["DALTATOClient"] = null;
                return Json(new { result = false, msg = ValidationMessageRes.MsgInvalidUserNameOrPassword });
            }
        }

        public ActionResult Clients()
        {
            // Without the session flag the login view is rendered in place of the client list.
            if (Session["DALTATOClient"] == null)
                return View("Index");

            return View();
        }
        #endregion
        #region Grid Client

        public ActionResult gridClient_Read([DataSourceRequest] DataSourceRequest request)
        {
            List<ClientModel> list = new ErpClientRepository(AppConnectionString).GetAllClient();
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        public ActionResult Save(int? id)
        {
            if (Session["DALTATOClient"] == null)
                return View("Index");

            ClientModel model;
            ErpClientRepository repository = new ErpClientRepository(AppConnectionString);
            // A supplied id loads the client by its code, passed as a string; no id shows an empty
            // form.
            if (id.HasValue)
            {
                model = repository.GetClientByCode(id.ToString(),false);
            }
            else
            {
                model = new ClientModel();
            }
            return View("Save", model);
        }

        [HttpPost]
        public ActionResult Save(ClientModel model)
        {

            if (!ModelState.IsValid)
                return Json(new { result = false, msg = GetModelError() });
            ErpClientRepository repository = new ErpClientRepository(AppConnectionString);

            try
            {
             
                int saveResault;
                // A ClientCode on the posted model means edit; a new client first receives its
                // code from GetMaxClientCode, and then Add runs with that code already set.
                if (model.ClientCode.HasValue)
                {
                    saveResault = repository.Edit(model);
                    
                }
                else
                {
                    model.ClientCode = repository.GetMaxClientCode();
                    saveResault = repository.Add(model);
                   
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Client Error");
            }


            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });

        }
        #endregion
        #region Delete
        [HttpPost]
        public ActionResult Delete(int id)
        {

            try
            {
                ErpClientRepository repository = new ErpClientRepository(AppConnectionString);
           
                // Delete returns a count; zero or less is reported as a failed delete, not as an
                // error.
                if (repository.Delete(id) > 0)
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Client Error");
            }
            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }
        #endregion

        #endregion
    }
}
