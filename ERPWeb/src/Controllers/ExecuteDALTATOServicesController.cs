/*
 * Shows an empty form on GET. On POST it runs an external executable with command-line switches
 * built from the posted serial, action, code, year and month, waits for it to exit, and returns
 * its output and error text as plain content.
 */
using ERPWeb.WebModels;
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class ExecuteDALTATOServicesController : Controller
    {
        // GET: ExecuteDALTATOServices
        public ActionResult Index()
        {
            return View(new DALTATOServicesModel());
        }

        [HttpPost]
        public ActionResult Index(DALTATOServicesModel model)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // The path comes from a fresh model, so any posted FilePath is ignored.
                startInfo.FileName = new DALTATOServicesModel().FilePath;
                startInfo.Arguments = $"--Serial {model.Serial} --Action {QuoteArgument(model.Action)} --Code {model.Code} --Year {model.Year} --{model.Month}";
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.CreateNoWindow = true;

                using (Process process = Process.Start(startInfo))
                {
                    // Reading standard error asynchronously while reading standard output
                    // synchronously keeps either pipe from filling and stalling the child process.
                    var errorTask = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    string error = errorTask.Result;
                    return Content($"Output: {output}, Error: {error}");
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Raised when the process cannot be started, for example if the executable is
                // missing.
                return Content($"Error: {ex.Message}");
            }
        }

        private static string QuoteArgument(string value)
        {
            // Removes quotes and trailing backslashes before wrapping, so the value stays one
            // argument: a"b\ becomes "ab", and null becomes "".
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty).TrimEnd('\\') + "\"";
        }
    }
}
