/*
 * Loads and saves the general ledger preparation settings. Index takes the app modules that
 * integrate with the ledger from a local repository and places them in ViewBag. It then takes
 * journal types and existing preparation entries from the injected API service and puts them on
 * the model. Save forwards the posted model to the API and maps the result to JSON.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using Models.ERP.GL;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class GeneralPreparationController : ERPWeb.Controllers.BaseController
    {
        private readonly ERPWeb.Areas.GenerlLedger.IServices.IApiGenerlLedgerService _apiService;
        public GeneralPreparationController(ERPWeb.Areas.GenerlLedger.IServices.IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { Models.Base.SecurityPrivileges.GeneralPreparation })]
        public async Task<ActionResult> Index()
        {
            var lstAppModules = new AppModuleRepository(ConnectionString, CurrentLanguage).GetAppModuleIntegrateWithLedger();

            ViewBag.LstAppModules = lstAppModules;

            var model = new GeneralPreparationModel();

            // The two API calls are awaited in sequence. Their Response values are converted with
            // the as operator, which gives null when the value is not the expected List type.
            var journalTypesResponse = await _apiService.GetJournalType();
            var journalTypes = journalTypesResponse.Response;
            // This empty list is replaced a few lines later by the converted journal types.
            model.JournalTypeList = new List<JournalTypeModel>();

            var generalPreparationResponse = await _apiService.GetGeneralPreparation();
            model.GeneralPreparationList = generalPreparationResponse.Response as List<GeneralPreparationModel>;
            model.JournalTypeList = journalTypes as List<JournalTypeModel>;

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { Models.Base.SecurityPrivileges.GeneralPreparation, Models.Base.SecurityPrivileges.GeneralPreparationSave })]
        public async Task<ActionResult> Save(GeneralPreparationModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, Message = GetModelError() });
            }
            try
            {
                // A failed API result goes through ResponseFailedMessage with the API's message
                // and status code. An exception is logged, and execution falls through to the
                // generic error response.
                var apiResponseResult = await _apiService.SaveGeneralPreparation(model);
                if (apiResponseResult.IsSucceded)
                {
                    return Json(new { success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<Models.ERP.Resources.GL.GenerlLedgerCommonRes>(apiResponseResult.Message, apiResponseResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save General Preparation Error", false);

            }
            return Json(new { success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
