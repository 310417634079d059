/*
 * Runs SQL update scripts stored as text files in the configured script folder and lists update
 * records from the repository. Save picks the script whose file name contains the requested
 * number, splits it on GO lines and executes each batch in order on one connection. The two JSON
 * actions return update entries, either all of them or those for one file number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Common;
using BLL.Base;
using global::Models.Attendance;
using global::Models.Common.Resources;
using global::Models.Common;
using global::Models.Base.Resources;

namespace ERPWeb.Controllers
{
    public class LastestSqlUpdateController : BaseController
    {
        #region Methods

        #region Index

        [Audit]
        public ActionResult Index()
        {

            return View();
        }




        #endregion

        [HttpPost]
        public ActionResult Save(string fileNumber)
        {
            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand = new SqlCommand();

            try
            {
                string folderPath = CommonHelper.SqlScriptFolderPath;

                DirectoryInfo di = new DirectoryInfo(folderPath);
                FileInfo[] fi = di.GetFiles("*.txt");
                // Only .txt files are considered; when the folder has none, the method falls
                // through to the general error result at the end.
                if (fi.Length > 0)
                {
                    string filename = "";
                    foreach (FileInfo fileInfo in fi)
                    {
                        // The lookarounds require the number to stand alone among digits, so 12
                        // matches Update_12.txt but not Update_123.txt or Update_112.txt;
                        // Regex.Escape keeps fileNumber literal. When several files match, the
                        // last one in enumeration order wins.
                        if (Regex.IsMatch(fileInfo.Name, @"(?<!\d)" + Regex.Escape(fileNumber) + @"(?!\d)"))
                        {
                            filename = fileInfo.Name;
                        }
                    }
                    if (filename == "")
                    {
                        return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
                    }
                    // The folder path is joined by plain concatenation, so it must already end
                    // with a directory separator.
                    string script = System.IO.File.ReadAllText(folderPath + filename);
                    myConnection.ConnectionString = ConnectionString;
                    myConnection.Open();
                    // GO is a client-side batch separator, not a T-SQL statement, so the script is
                    // split on lines holding only GO (any case, surrounding spaces allowed), and
                    // each piece runs as its own command.
                    foreach (string commandString in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        try
                        {
                            // Blank pieces, such as text after a final GO, are skipped.
                            if (commandString.Trim() != "")
                            {

                                myCommand = new SqlCommand(commandString, myConnection);
                                myCommand.ExecuteNonQuery();

                            }
                        }
                        catch (Exception ex)
                        {
                            // The first failing batch closes the connection and rethrows, which
                            // stops the run; batches executed before it are not undone by this
                            // code.
                            myConnection.Close();
                            throw;
                        }
                    }
                    myConnection.Close();

                    return Json(new { result = true, msg = LastestSqlUpdateRes.SaveSuccess });
                }


            }
            catch (Exception ex)
            {

                // Any error, from reading the folder to a failing batch, is returned as the error
                // partial view with the exception message instead of JSON.
                return PartialView("_ErrorMasage", ex.Message);

            }
            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }


        public JsonResult LastestSqlUpdateFile()
        {
            LastestSqlUpdateRepository repo = new LastestSqlUpdateRepository(ConnectionString, CurrentLanguage);
            List<ConfigurationUpdateModel> list = repo.GetAll();

            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns only the update entries for the given file number.
        /// </summary>
        public JsonResult LastestSqlUpdateFileDate(int fileNumber)
        {
            LastestSqlUpdateRepository repo = new LastestSqlUpdateRepository(ConnectionString, CurrentLanguage);
            List<ConfigurationUpdateModel> list = repo.GetAll(fileNumber);

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        #endregion

    }
}
