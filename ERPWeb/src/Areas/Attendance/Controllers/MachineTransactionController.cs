/*
 * Controls how attendance transactions are moved from time machines, and lists the raw check-in
 * and check-out data. Each action creates a BLL.Machine.MachineTransactionRepository with the
 * connection string and current language, calls one method, then reads OperationResult: a value
 * above 0 means success, -1 means the machine could not be reached, and in the transfer actions -2
 * means a wrong password. A successful transfer returns the MachineTransactionGrid partial view
 * instead of JSON, so the caller must handle both kinds of reply. Two TempData-backed properties
 * keep a list of machine codes and a dictionary of machines between requests.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal.Resources;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class MachineTransactionController : BaseController
    {
        #region Private Members
        /// <summary>
        /// Reads with Peek, so the value stays in TempData for the next request; when absent, a new
        /// empty list is returned but not stored.
        /// </summary>
        private List<int> MachineCodes
        {
            get
            {
                if (TempData.Peek("MachineCodes") != null)
                {
                    return (List<int>)TempData.Peek("MachineCodes");
                }
                return new List<int>();
            }
            set { TempData["MachineCodes"] = value; }
        }

        /// <summary>
        /// Same Peek pattern as MachineCodes, for machines keyed by int; when absent, a new empty
        /// dictionary is returned and not stored.
        /// </summary>
        private Dictionary<int, MachineModel> MachineModeList
        {
            get
            {
                if (TempData.Peek("MachineModeList") != null)
                {
                    return (Dictionary<int, MachineModel>)TempData.Peek("MachineModeList");
                }
                return new Dictionary<int, MachineModel>();
            }
            set { TempData["MachineModeList"] = value; }
        }
        #endregion

        #region Actions
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13093 })]
        public ActionResult Index()
        {
            return View();
        }

        #region Process
        /// <summary>
        /// Transfers today's transactions for one machine. Above 0 returns the grid partial, -1 the
        /// connect error, and -2 the password error. Any other value, such as 0, matches no branch,
        /// so the reply is result false with an empty message.
        /// </summary>
        [HttpPost]
        public ActionResult ProcessTransferMachineTransactionToday(int machineCode)
        {
            bool result = false;
            string message = "";

            try
            {
                var repository = new BLL.Machine.MachineTransactionRepository(ConnectionString, CurrentLanguage);
                repository.ProcessTransferMachineTransactionToday(machineCode);

                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = MachineTransactionRes.SavedSuccessMsg;

                    // On success the JSON reply is skipped, and the refreshed grid markup is
                    // returned instead.
                    return PartialView("MachineTransactionGrid");
                }
                else if (repository.OperationResult == -1)
                {
                    result = false;
                    message = MachineTransactionRes.CanNotConnectMsg;
                }
                else if (repository.OperationResult == -2)
                {
                    result = false;
                    message = MachineTransactionRes.ThePasswordIncorrectMsg;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and becomes result false with the general error text.
                result = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Casual Request Error", false);
            }

            return Json(new { result, messageText = message });
        }

        /// <summary>
        /// Reads all raw check-in and check-out rows from the repository; Kendo then applies the
        /// grid's paging and sorting in memory.
        /// </summary>
        public ActionResult GetTimeCheckInOutPureData_Read([DataSourceRequest] DataSourceRequest request)
        {
            var repository = new BLL.Machine.MachineTransactionRepository(ConnectionString, CurrentLanguage);

            List<TimeCheckInOutPureDataModel> result = repository.GetTimeCheckInOutPureData();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Tests the connection to a machine with the given password. Above 0 gives ConnectedLabel,
        /// and -1 gives CanNotConnectMsg. There is no -2 branch here, so -2 and every other value
        /// give result false with an empty message.
        /// </summary>
        public ActionResult MachineContact(int machineCode, string password)
        {
            bool result = false;
            string message = "";

            try
            {
                var repository = new BLL.Machine.MachineTransactionRepository(ConnectionString, CurrentLanguage);
                repository.MachineContact(machineCode, password);

                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = MachineTransactionRes.ConnectedLabel;
                }

                else if (repository.OperationResult == -1)
                {
                    result = false;
                    message = MachineTransactionRes.CanNotConnectMsg;
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Casual Request Error", false);
            }

            return Json(new { result, messageText = message });
        }

        /// <summary>
        /// Transfers all transactions of a machine rather than only today's; the outcome mapping,
        /// including the grid partial on success, matches ProcessTransferMachineTransactionToday.
        /// </summary>
        public ActionResult ProcessTransferMachineTransactionAll(int machineCode)
        {
            bool result = false;
            string message = "";

            try
            {
                var repository = new BLL.Machine.MachineTransactionRepository(ConnectionString, CurrentLanguage);
                repository.ProcessTransferMachineTransactionAll(machineCode);
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = MachineTransactionRes.SavedSuccessMsg;

                    return PartialView("MachineTransactionGrid");
                }

                else if (repository.OperationResult == -1)
                {
                    result = false;
                    message = MachineTransactionRes.CanNotConnectMsg;
                }
                else if (repository.OperationResult == -2)
                {
                    result = false;
                    message = MachineTransactionRes.ThePasswordIncorrectMsg;
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Casual Request Error", false);
            }

            return Json(new { result, messageText = message });
        }
        #endregion
        #endregion Actions
    }
}
