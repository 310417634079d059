using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace BLL.Base
{
    /// <summary>
    /// The application log. Each entry is one JSON line in a daily file, Logs/Log{yyyy-MM-dd}.txt
    /// under the application's base folder (the web site's root, or the service's folder), and
    /// is also written to Trace. Writing never throws: a log that can't be written must not
    /// break the action that logs.
    /// </summary>
    public static class LogInterface
    {
        /// <summary>
        /// The kind of an entry, as the callers name it. It is stored by name.
        /// </summary>
        public enum LogCategory
        {
            API,
            APPLICATION,
            Api,
            AppPool,
            Application,
            ApplicationCustomLog,
            ApplicationLog,
            BL,
            BLL,
            BLLExceptions,
            Bll,
            CENTRAL,
            CodeError,
            Controller,
            ControllerError,
            Critical,
            DAL,
            DATABASE,
            DB,
            Data,
            DataAccess,
            DataBase,
            DataBase_Servers,
            DataLayer,
            Database,
            Database1,
            DbException,
            Debug,
            E,
            ERP,
            ERPWEB,
            ERPWeb,
            ERPWebMvc,
            ERP_WEB,
            ERR,
            ERROR,
            EXCEPTION,
            E_Error,
            EntLib,
            Err,
            Error,
            Error2,
            ErrorLog,
            Error_Web,
            Errors,
            EventLog,
            Exception,
            Exceptional_Errors,
            Exceptions,
            ExecutionError,
            FATAL,
            Failure,
            Fatal,
            GENERAL,
            General,
            Internal,
            Local_System_Log,
            LogSoft,
            Log_Error,
            MELVIVEX,
            PPD,
            PRError,
            PresentLayer,
            Security,
            Software,
            Sql,
            System,
            SystemError,
            Trace,
            TransactionSave,
            UI,
            UnHandledException,
            UserActions,
            View_Model,
            WEB,
            Warnning,
            WebInterface
        }

        private const string LogFolderName = "Logs";
        private static readonly object FileLock = new object();

        /// <summary>
        /// The folder the daily log files are written to.
        /// </summary>
        public static string LogFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LogFolderName);

        /// <summary>
        /// Writes an entry. With withRequestInfo, the address and user of the current web request
        /// are added when there is one; background threads and the service pass false.
        /// </summary>
        public static void WriteLog(string message, LogCategory category, string subject = null, bool withRequestInfo = true)
        {
            var entry = new ExceptionLogModel
            {
                LogDate = DateTime.Now,
                Category = category.ToString(),
                Title = subject,
                Message = message
            };
            if (withRequestInfo)
            {
                AddRequestInfo(entry);
            }
            Write(entry);
        }

        /// <summary>
        /// Writes an entry and, with sendMail, also mails it to the address of the setting
        /// "LogMailTo" (none set: no mail) through the SMTP settings of the configuration.
        /// </summary>
        public static void WriteLog(string message, LogCategory category, string subject, bool sendMail, bool withRequestInfo = true)
        {
            WriteLog(message, category, subject, withRequestInfo);
            var to = System.Configuration.ConfigurationManager.AppSettings["LogMailTo"];
            if (!sendMail || string.IsNullOrEmpty(to))
            {
                return;
            }
            try
            {
                using (var smtp = new System.Net.Mail.SmtpClient())
                using (var mail = new System.Net.Mail.MailMessage { Subject = subject ?? category.ToString(), Body = message })
                {
                    mail.To.Add(to);
                    smtp.Send(mail);
                }
            }
            catch (Exception ex) when (ex is System.Net.Mail.SmtpException || ex is InvalidOperationException || ex is FormatException)
            {
                Trace.WriteLine("The log entry could not be mailed: " + ex.Message, "ERP");
            }
        }

        /// <summary>
        /// Writes an entry as the first overload does; every entry is written, so forceLog asks for
        /// nothing more.
        /// </summary>
        public static void WriteLog(string message, LogCategory category, string subject, bool? forceLog)
        {
            WriteLog(message, category, subject);
        }

        /// <summary>
        /// Writes an entry as the first overload does: entries go to the log files whichever connection the caller
        /// names with gloabalConnectionString.
        /// </summary>
        public static void WriteLog(string message, LogCategory category, string subject, bool? gloabalConnectionString, bool withRequestInfo = true)
        {
            WriteLog(message, category, subject, withRequestInfo);
        }

        /// <summary>
        /// Writes an entry whose category is given by its name (a LogCategory name, else Error).
        /// </summary>
        public static void WriteLog(string message, string category, string subject, bool sendMail, bool withRequestInfo = true)
        {
            WriteLog(message, Enum.TryParse(category, out LogCategory parsed) ? parsed : LogCategory.Error, subject, sendMail, withRequestInfo);
        }

        /// <summary>
        /// Writes an entry from a background thread, which has no web request: the branch's
        /// connection, the branch and the user are given by the caller and recorded with it.
        /// </summary>
        public static void WriteLogThread(string message, LogCategory category, string subject, string appConnectionString, int? branchId, int? userCode)
        {
            var entry = new ExceptionLogModel
            {
                LogDate = DateTime.Now,
                Category = category.ToString(),
                Title = subject,
                Message = message,
                BranchId = branchId,
                UserCode = userCode?.ToString(),
                DataSource = DataSourceOf(appConnectionString)
            };
            Write(entry);
        }

        /// <summary>
        /// Every entry of the log files, the newest first.
        /// </summary>
        public static List<ExceptionLogModel> GetExceptionLog()
        {
            var entries = new List<ExceptionLogModel>();
            if (!Directory.Exists(LogFolder))
            {
                return entries;
            }
            lock (FileLock)
            {
                foreach (var file in Directory.GetFiles(LogFolder, "Log*.txt"))
                {
                    foreach (var line in File.ReadAllLines(file))
                    {
                        if (string.IsNullOrWhiteSpace(line))
                        {
                            continue;
                        }
                        try
                        {
                            entries.Add(JsonConvert.DeserializeObject<ExceptionLogModel>(line));
                        }
                        catch (JsonException)
                        {
                            // A line that is not an entry (a file edited by hand) is skipped.
                        }
                    }
                }
            }
            return entries.OrderByDescending(e => e.LogDate).ToList();
        }

        private static void Write(ExceptionLogModel entry)
        {
            var line = JsonConvert.SerializeObject(entry, Formatting.None);
            Trace.WriteLine(line, "ERP " + entry.Category);
            try
            {
                lock (FileLock)
                {
                    Directory.CreateDirectory(LogFolder);
                    var file = Path.Combine(LogFolder, "Log" + entry.LogDate.ToString("yyyy-MM-dd") + ".txt");
                    File.AppendAllText(file, line + Environment.NewLine);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Trace.WriteLine("The log file could not be written: " + ex.Message, "ERP");
            }
        }

        private static void AddRequestInfo(ExceptionLogModel entry)
        {
            try
            {
                var context = HttpContext.Current;
                if (context == null)
                {
                    return;
                }
                entry.Url = context.Request.RawUrl;
                entry.UserCode = context.User?.Identity?.Name;
            }
            catch (HttpException)
            {
                // The request is not available at this point of the pipeline.
            }
        }

        /// <summary>
        /// Only the server and database of a connection string are logged, never its password.
        /// </summary>
        private static string DataSourceOf(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }
            try
            {
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                return builder.DataSource + "/" + builder.InitialCatalog;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
