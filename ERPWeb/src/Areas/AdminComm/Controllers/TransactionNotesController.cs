/*
 * Serves the notes attached to a transaction: a page for showing and adding notes, a grid read
 * endpoint, and a pair of Save actions that prepare the form and then persist it. Each action
 * needs permission 2112 or 2113. Data goes through the injected IApiAdminCommService. The read
 * endpoint lists notes by transaction code, the GET Save loads one note when a note code is given,
 * and the POST Save edits or adds. Index and the GET Save render the same Index view, as a partial
 * for AJAX requests.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Base;
using BLL.Common;


namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionNotesController : BaseController
    {
        private readonly IApiAdminCommService _apiService;


        public TransactionNotesController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }


        [Audit]
        public ActionResult Index(int transactionCode,int sourcePage)
        {

            // Either permission is enough; only a user who lacks both is refused.
            if (!CheckAuthorization(2112) && !CheckAuthorization(2113))
            {
                return View(UnAuthorized);
            }


            // A new note is dated at the client's local time, and its Hijri form is computed from
            // the same value so the two fields agree.
            DateTime creationDate = GetClientDateTime(DateTime.UtcNow);

            var model = new global::Models.AdminComm.TransactionNotesModel
            {

                TransactionCode = transactionCode,
                SourcePage = sourcePage,
                CreatedBy = CurrentUser.UserCode,
                CreationDate = creationDate,
                CreationDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(creationDate)
            };


            // AJAX callers get the view without the layout; other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }



        public async Task<ActionResult> TransactionNotes_Read([DataSourceRequest] DataSourceRequest request, int transactionCode)
        {
            if (!CheckAuthorization(2112) && !CheckAuthorization(2113))
            {
                return View(UnAuthorized);
            }

            // A null Response becomes an empty list, so ToDataSourceResult still produces a valid
            // empty grid result.
            var result = (await _apiService.GetAllByTransactionCode(transactionCode)).Response;

            if(result == null)
            {
                result = new System.Collections.Generic.List<global::Models.AdminComm.TransactionNotesModel>();
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }



        /// <summary>
        /// With a note code, the stored creation dates, note code and text are loaded. The
        /// transaction code and source page come from the query and fall back to 0 when absent.
        /// Both branches set CreatedBy to the current user.
        /// </summary>
        public async Task<ActionResult> Save(int? transactionNoteCode, int? transactionCode, int? sourcePage)
        {

            if (!CheckAuthorization(2112) && !CheckAuthorization(2113)) 
            {
                return View(UnAuthorized);
            }


            global::Models.AdminComm.TransactionNotesModel model = new global::Models.AdminComm.TransactionNotesModel();

            if (transactionNoteCode.HasValue)
            {
                var res = (await _apiService.GetTransactionNotesById(transactionNoteCode.Value)).Response;
                model = new global::Models.AdminComm.TransactionNotesModel
                {

                    TransactionCode = transactionCode.GetValueOrDefault(),
                    SourcePage = sourcePage.GetValueOrDefault(),
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = res.CreationDate,
                    CreationDateHijri = res.CreationDateHijri,

                    TransactionNoteCode = res.TransactionNoteCode,
                    Note = res.Note

                };
            }
            else
            {
                DateTime creationDate = GetClientDateTime(DateTime.UtcNow);
                model = new global::Models.AdminComm.TransactionNotesModel
                {

                    TransactionCode = transactionCode.GetValueOrDefault(),
                    SourcePage = sourcePage.GetValueOrDefault(),
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = creationDate,
                    CreationDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(creationDate)
                };

            }

            if (Request.IsAjaxRequest())
            {
                return PartialView("Index", model);
            }

            return View("Index", model);
        }



        [HttpPost]
        public async Task<ActionResult> Save(global::Models.AdminComm.TransactionNotesModel model)
        {
            if (!CheckAuthorization(2112) && !CheckAuthorization(2113)) 
            {
                return View(UnAuthorized);
            }

            // Validation errors come back as JSON with success false rather than as a view,
            // because callers of this action read success and message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A non-null TransactionNoteCode means edit. Otherwise the note is added with its
                // code forced to 0.
                if (model.TransactionNoteCode != null)
                {
                    var res = await _apiService.EditTransactionNotes(model, (int)model.TransactionNoteCode);
                    // A failed API call is turned into an error response by ResponseFailedMessage,
                    // using the API's message and status code.
                    return res.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);
                }
                else
                {
                    model.TransactionNoteCode = 0;
                    var res = await _apiService.AddTransactionNotes(model);
                    return res.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(res.Message, res.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // The full exception is logged, but the client only receives the general error
                // message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Transaction Notes Error");
                return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
            }

        }

    }
}
