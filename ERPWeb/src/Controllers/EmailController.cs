/*
 * Lets authorized users list employees' email addresses and set one address on several employees
 * at once. Reads and writes go through EmailRepository. The edit endpoint applies the same
 * newemail to each posted employee code and reports the outcome as JSON.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using BLL.Common;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using BLL.Base;
using Models.Personal;


namespace ERPWeb.Controllers
{
	public class EmailController : BaseController
	{
		[Audit]
		public ActionResult Index()
		{
			if (CheckAuthorization((int)CommonPrivileges.EditEmail))
				return View();
			else
				return View(UnAuthorized);
		}

		[HttpPost]
		public ActionResult Email_Read([DataSourceRequest]DataSourceRequest request, string srcsection)
		{
			if (!CheckAuthorization((int)CommonPrivileges.EditEmail))
				return View(UnAuthorized);

			EmailRepository objEmailRepository = new EmailRepository(ConnectionString, CurrentLanguage);
			// srcsection is passed to GetAll as the filter, and the grid request then pages and
			// sorts that list.
			List<EmployeeModel> emailModel = objEmailRepository.GetAll(srcsection);
			return Json(emailModel.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

		}

		[HttpPost]
		[JsonFilter(Param = "lstEmployeeCode", JsonDataType = typeof(List<int>))]
		public ActionResult Edit(List<int> lstEmployeeCode, string newemail)
		{
			if (!CheckAuthorization((int)CommonPrivileges.SaveEmail))
				return View(UnAuthorized);

			bool result;
			string message;
			EmailRepository objEmailRepository = new EmailRepository(ConnectionString, CurrentLanguage);


			try
			{
				// Editmail is called once per code, with the same address for every employee in
				// the list.
				foreach (var item in lstEmployeeCode)
				{
					objEmailRepository.Editmail(item, newemail);
				}
				// OperationResult is read only once, after the loop, so the message reflects the
				// repository's state after the last call.
				if (objEmailRepository.OperationResult > 0)
				{
					result = true;
					message = ValidationMessageRes.SaveSuccess;
				}
				else
				{
					result = false;
					message = ValidationMessageRes.SaveFailed;
				}
			}
			catch (Exception ex)
			{
				// Any exception sets the general error message and is logged instead of
				// propagating.
				result = false;
				message = ValidationMessageRes.GeneralError;

				LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Email Error", false);
			}

			return Json(new g<bool, string>(result, message));
		}

	}
}
