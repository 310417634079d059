/*
 * Runs as a Windows service whose background loops call database jobs for reminders,
 * notifications, auto approval and evaluations on fixed delays. OnStart reads three appSettings
 * flags and starts one loop per job in each enabled area. Each loop takes one shared lock, builds
 * a connection string and repository from appSettings, makes one job call, writes any exception to
 * a daily error file, then waits before the next pass. Because every loop locks the same object,
 * only one job's database call runs at a time across the service. The constructor must run first,
 * so that the static AutoMapper configuration exists before any job maps data.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;
using AutoMapper;
using BLL.AdminComm;
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using Models.Base;
using NodaTime.TimeZones;
using NotificationService.Appraisal.BLL;

namespace NotificationService
{
    /// <summary>
    /// Derives from ServiceBase so the service host drives OnStart and OnStop; the tasks and
    /// repositories below are instance state, while the log writers and SetConnection are static.
    /// </summary>
    internal class NotificationThreads : ServiceBase
    {
        /// <summary>
        /// Task handles from OnStart, one per started loop; they are kept only so OnStop can pass
        /// them to DisposeTask, and a handle stays null when its area's flag was off at start.
        /// </summary>
        private Task _processSendReminderFirstLevelTask;
        private Task _processSendReminderUpLevelTask;
        /// <summary>
        /// A boxed int serves as the single monitor every loop locks, which serializes all jobs and
        /// guards the repository fields that the Set* methods replace on each pass.
        /// </summary>
        private readonly object _lockObject = 0;
        /// <summary>
        /// Created fresh in OnStart; with default settings it queues each loop on the thread pool.
        /// </summary>
        private TaskFactory _taskFactory;
        private Task _processNotificationReminderTask;
        private Task _processEmpTransactionNotificationReminder;
        private Task _processSendNotificationUserAuthorites;
        private Task _sendNotifToMangerForPushElements;
        private Task _processStratEvaluationTask;
        private Task _processCalcStaffIncentiveTask;
        private Task _processAttendanceEvaluationTask;
        private Task _processSendNotificationToEmployeesInEvaluationTask;
        private Task _ProcessSendReminderOrientation;
        private Task _ProcessAutoApproval;
        private Task
            _processSendNotificationToEmployeesBeforPeriodStartedTask;
        /// <summary>
        /// Rebuilt on every pass of their loops by the Set* methods and read only inside the shared
        /// lock, so one loop never swaps out an instance while another is using it.
        /// </summary>
        private TransactionNotification _transactionNotification;
        private EmpTransactionNotification _empTransactionNotification;
        private WorkFlowNotificationRepository _workFlowNotification;
        private CommonNotificationRepository _CommonNotification;
        private IContainer components;
        /// <summary>
        /// Read from appSettings on every access, not cached here. A missing key gives false; text
        /// other than true or false (letter case ignored) makes Convert.ToBoolean throw
        /// FormatException, which neither OnStart nor OnStop catches.
        /// </summary>
        public static bool IsWorkFlow
        {
            get
            {
                return Convert.ToBoolean(ConfigurationManager.AppSettings["WorkFlow"]);
            }
        }
        /// <summary>
        /// Gates the three AdminComm loops in OnStart and their disposal in OnStop; parsed the same
        /// way as IsWorkFlow.
        /// </summary>
        public static bool IsAdminComm
        {
            get
            {
                return Convert.ToBoolean(ConfigurationManager.AppSettings["AdminComm"]);
            }
        }
        /// <summary>
        /// Gates the six appraisal loops started in OnStart and disposed in OnStop.
        /// </summary>
        public static bool IsAppraisal
        {
            get
            {
                return Convert.ToBoolean(ConfigurationManager.AppSettings["Appraisal"]);
            }
        }
        /// <summary>
        /// Chooses the zone handed to every repository. With no CountryCode it is
        /// TimeZoneInfo.Local; otherwise the first NodaTime Windows mapping whose Territory equals
        /// the code supplies a TZDB id on Unix or a Windows id elsewhere, and
        /// FindSystemTimeZoneById resolves that id. It is called again for each repository, so
        /// every pass repeats the lookup.
        /// </summary>
        private TimeZoneInfo GetClientTimeZoneInfo()
        {
            try
            {
                var timeZonId = string.Empty;

                string countryCode = ConfigurationManager.AppSettings["CountryCode"];
                // First throws when no mapping has this territory, and FindSystemTimeZoneById
                // throws when the id is not installed. Both land in the catch below and fall back
                // to the local zone.
                // Mono on Linux knows the zones by their TZDB ids only, not by their Windows ids.
                if (!string.IsNullOrEmpty(countryCode))
                    timeZonId = Environment.OSVersion.Platform == PlatformID.Unix
                        ? TzdbDateTimeZoneSource.Default.WindowsMapping.MapZones.First(x => x.Territory == countryCode).TzdbIds[0]
                        : TzdbDateTimeZoneSource.Default.WindowsMapping.MapZones.First(x => x.Territory == countryCode).WindowsId;

                // timeZonId stays empty when CountryCode is missing or empty, because First either
                // finds a match or throws.
                return string.IsNullOrEmpty(timeZonId)
                           ? TimeZoneInfo.Local
                           : TimeZoneInfo.FindSystemTimeZoneById(timeZonId);
            }
            catch (Exception ex)
            {

                // The error is logged and swallowed, so a bad CountryCode never stops a loop; it
                // only switches the zone to the server's local one.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, "GetClientTimeZoneInfo", false);
            }
            return TimeZoneInfo.Local;
        }

        /// <summary>
        /// Builds the SQL Server connection string from four appSettings values by plain
        /// concatenation, then replaces both AdminComm repositories. Callers hold the shared lock,
        /// so the loop that calls this just before using a field sees its own instance.
        /// </summary>
        private void SetConnectionString()
        {
            // MultipleActiveResultSets lets one connection keep several readers open, and
            // Enlist=false keeps connections out of any ambient System.Transactions transaction.
            string connStr = "data source=" + ConfigurationManager.AppSettings["ServerName"] + ";initial catalog=" + ConfigurationManager.AppSettings["Database"] + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["UserId"] + ";password=" + ConfigurationManager.AppSettings["Password"] + "; MultipleActiveResultSets=True;App=EntityFramework;Enlist=false;";
            string domainName = ConfigurationManager.AppSettings["DomainName"];
            // Each constructor makes its own GetClientTimeZoneInfo call, so the zone is resolved
            // twice per pass; the language is fixed to Languages.enu for every job.
            _transactionNotification = new TransactionNotification(connStr, Languages.enu, GetClientTimeZoneInfo(), domainName);
            _empTransactionNotification = new EmpTransactionNotification(connStr, Languages.enu, GetClientTimeZoneInfo(), domainName);
        }
        /// <summary>
        /// Uses the same connection string as SetConnectionString; only the WorkFlow repository is
        /// replaced, and it takes no domain name.
        /// </summary>
        private void SetWorkFlowConnectionString()
        {
            string connStr = "data source=" + ConfigurationManager.AppSettings["ServerName"] + ";initial catalog=" + ConfigurationManager.AppSettings["Database"] + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["UserId"] + ";password=" + ConfigurationManager.AppSettings["Password"] + "; MultipleActiveResultSets=True;App=EntityFramework;Enlist=false;";
            _workFlowNotification = new WorkFlowNotificationRepository(connStr, Languages.enu, GetClientTimeZoneInfo());
        }
        /// <summary>
        /// Uses the same connection string again, for the common repository that only the
        /// orientation reminder loop uses.
        /// </summary>
        private void SetCommonConnectionString()
        {
            string connStr = "data source=" + ConfigurationManager.AppSettings["ServerName"] + ";initial catalog=" + ConfigurationManager.AppSettings["Database"] + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["UserId"] + ";password=" + ConfigurationManager.AppSettings["Password"] + "; MultipleActiveResultSets=True;App=EntityFramework;Enlist=false;";
            _CommonNotification = new CommonNotificationRepository(connStr, Languages.enu, GetClientTimeZoneInfo());
        }

        public NotificationThreads()
        {
            InitializeComponent();
            // Mono's HttpUtility (the mail templates' encoding) otherwise looks its encoder up in the web
            // configuration, which then takes the place of this program's appSettings (ServerName, CountryCode, ...).
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            // Configures the static AutoMapper with profiles from all three areas, whatever the
            // flags say. It must finish before OnStart starts any loop that maps data, and
            // constructing a second instance configures it again.
            Mapper.Initialize(cfg =>
            {
                CommonAutoMapperConfig.Configure(cfg);
                BLL.AdminComm.AdminCommAutoMapperConfig.Configure(cfg);
                WorkFlowAutoMapperConfig.Configure(cfg);
            });

        }
        /// <summary>
        /// Runs the service in-process without the service control manager by calling OnStart with
        /// a one-element array whose element is null; OnStart ignores its arguments.
        /// </summary>
        public void Start()
        {
            OnStart(new string[1]);
        }

        /// <summary>
        /// Returns as soon as the loops are queued. Each loop method is async void, so the Task
        /// from StartNew completes when the loop first reaches its Task.Delay; later passes run as
        /// thread-pool continuations that no stored Task tracks.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            _taskFactory = new TaskFactory();
            // The flags are read once here. A loop whose flag is off is never started, and its
            // Task field stays null.
            if (IsWorkFlow)
            {
                _processSendReminderFirstLevelTask = _taskFactory.StartNew(ProcessSendReminderFirstLevel);
                _processSendReminderUpLevelTask = _taskFactory.StartNew(ProcessSendReminderUpLevel);
                _ProcessSendReminderOrientation = _taskFactory.StartNew(ProcessSendReminderOrientation);
                _ProcessAutoApproval = _taskFactory.StartNew(ProcessAutoApprovalRequest);

            }
            if (IsAdminComm)
            {
                _processNotificationReminderTask = _taskFactory.StartNew(ProcessNotificationReminder);
                _processEmpTransactionNotificationReminder = _taskFactory.StartNew(
                    ProcessEmpTransactionNotificationReminder);

                _processSendNotificationUserAuthorites = _taskFactory.StartNew(ProcessSendNotificationUserAuthorites);


            }

            if (IsAppraisal)
            {
                _processStratEvaluationTask = _taskFactory.StartNew(ProcessStratEvaluation);
                _sendNotifToMangerForPushElements = _taskFactory.StartNew(SendNotifToMangerForPushElements);
                _processCalcStaffIncentiveTask = _taskFactory.StartNew(ProcessCalcStaffIncentiveEvaluation);
                _processAttendanceEvaluationTask = _taskFactory.StartNew(ProcessAttendanceEvaluation);
                _processSendNotificationToEmployeesInEvaluationTask = _taskFactory.StartNew(SendNotificationToEmployeesInEvaluation);
                _processSendNotificationToEmployeesBeforPeriodStartedTask = _taskFactory.StartNew(SendNotificationToEmployeesBeforPeriodStarted);
            }
        }
        /// <summary>
        /// Every loop has the same shape: take the shared lock, rebuild the repository, make one
        /// call, log any exception, then wait. The wait starts after the pass ends, so with a
        /// 1-minute delay and a pass that takes 30 seconds, including time spent waiting for the
        /// lock, passes begin about 90 seconds apart.
        /// </summary>
        private async void ProcessSendNotificationUserAuthorites()
        {
            while (true)
            {
                try
                {
                    // An await cannot sit inside a lock, so the lock is released before the delay
                    // and other loops can run while this one waits.
                    lock (_lockObject)
                    {
                        SetConnectionString();
                        _transactionNotification.SendNotificationUserAuthorites();

                    }
                }
                catch (Exception ex)
                {
                    // The error writer runs in the catch, outside the try. If it throws, for
                    // instance because the Error folder is missing, the exception escapes the
                    // async void method and is rethrown on the thread pool, which ends the loop.
                    CreateErrorFileAndWritErro(ex, " In Send Notification User Authorites on Time:  ");
                }
                // wait 1 miniute
                await Task.Delay(new TimeSpan(0, 1, 0));
            }
        }
        /// <summary>
        /// Runs each minute around SendTransactionReminder; unlike the WorkFlow and appraisal
        /// loops, the AdminComm loops write no info entry.
        /// </summary>
        private async void ProcessNotificationReminder()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        SetConnectionString();
                        _transactionNotification.SendTransactionReminder();



                    }
                }
                catch (Exception ex)
                {
                    CreateErrorFileAndWritErro(ex, " In Process Notification Reminder on Time:  ");
                }
                await Task.Delay(new TimeSpan(0, 1, 0));
            }
        }

        /// <summary>
        /// Uses the same minute cycle for _empTransactionNotification, which SetConnectionString
        /// replaces together with _transactionNotification.
        /// </summary>
        private async void ProcessEmpTransactionNotificationReminder()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        SetConnectionString();
                        _empTransactionNotification.SendEmpTransactionReminder();
                    }


                }
                catch (Exception ex)
                {
                    CreateErrorFileAndWritErro(ex, " In Process  Employee Transaction Notification Reminder  on Time:  ");
                }

                await Task.Delay(new TimeSpan(0, 1, 0));
            }
        }

        /// <summary>
        /// Repeats every 2 seconds. A fresh EvaluationRepositry is built inside the lock on each
        /// pass, so no repository state carries over between passes or is shared with other loops.
        /// </summary>
        private async void ProcessStratEvaluation()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        // DateTime.Now is the server's local clock; the client zone reaches the
                        // repository separately, through its constructor.
                        repo.StartEvaluation(DateTime.Now);
                    }
                }
                catch (Exception ex)
                {
                    CreateErrorFileAndWritErro(ex, " In Process ProcessStratEvaluation on Time:  ");
                }
                // This logging sits outside the try, so an exception here ends the loop just as
                // one from the error writer would. At one pass every 2 seconds, the day's Info
                // file gains up to 43,200 entries from this loop alone.
                CreateInfoFileAndWritePlay(2, "Next play for ProcessStratEvaluation on Time:  ", 2);
                await Task.Delay(new TimeSpan(0, 0, 2));

            }
        }

        /// <summary>
        /// Static counterpart of the Set* methods for loops that build their own repository: it
        /// returns the same connection string and hands back DomainName through the out parameter,
        /// which is null when the key is missing.
        /// </summary>
        private static string SetConnection(out string domainName)
        {
            domainName = ConfigurationManager.AppSettings["DomainName"];
            return "data source=" + ConfigurationManager.AppSettings["ServerName"] + ";initial catalog=" +
                   ConfigurationManager.AppSettings["Database"] +
                   ";persist security info=True;user id=" + ConfigurationManager.AppSettings["UserId"] + ";password=" + ConfigurationManager.AppSettings["Password"] + "; MultipleActiveResultSets=True;App=EntityFramework;Enlist=false;";
        }

        /// <summary>
        /// Follows the same 2-second shape as ProcessStratEvaluation but calls
        /// StartAddEmployeeNotEvaluated.
        /// </summary>
        private async void ProcessStartAddEmployeeNotEvaluated()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.StartAddEmployeeNotEvaluated(DateTime.Now);
                    }
                }
                catch (Exception ex)
                {
                    CreateErrorFileAndWritErro(ex, " In Process ProcessStartAddEmployeeNotEvaluated on Time:  ");
                }

                CreateInfoFileAndWritePlay(2, "Next play for ProcessStartAddEmployeeNotEvaluated on Time:  ", 2);
                await Task.Delay(new TimeSpan(0, 0, 2));

            }

        }
        /// <summary>
        /// Runs once per 24 hours, counted from the end of each pass, so start times drift later by
        /// each pass's length. The first pass runs when the service starts, not at a fixed hour.
        /// </summary>
        private async void ProcessCalcStaffIncentiveEvaluation()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.CalcStaffIncentiveEvaluation(DateTime.Now);
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process Notification Reminder on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for ProcessCalcStaffIncentiveEvaluation on Time:  ", 2);
                await Task.Delay(new TimeSpan(24, 0, 0));
            }
        }

        /// <summary>
        /// Hourly pass that replaces the WorkFlow repository and runs AutoApprovalRequest; the
        /// first pass runs at start.
        /// </summary>
        public async void ProcessAutoApprovalRequest()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {

                        SetWorkFlowConnectionString();
                        _workFlowNotification.AutoApprovalRequest();
                    }
                }
                catch (Exception ex)
                {
                    CreateErrorFileAndWritErro(ex, " In Process Auto Approval Request on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for Auto Approval Request on Time:  ", 2);
                await Task.Delay(new TimeSpan(1, 0, 0));
            }
        }

        /// <summary>
        /// Daily, like ProcessCalcStaffIncentiveEvaluation, passing the server's DateTime.Now.
        /// </summary>
        private async void ProcessAttendanceEvaluation()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.ProcessAttendanceEvaluation(DateTime.Now);
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process Notification Reminder on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for ProcessComeLate on Time:  ", 2);
                await Task.Delay(new TimeSpan(24, 0, 0));
            }
        }

        /// <summary>
        /// Runs on a 2-second cycle; this call takes no date, unlike the evaluation calls above.
        /// </summary>
        private async void SendNotifToMangerForPushElements()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.SendNotifToMangerForPushElements();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process SendNotifToMangerForPushElements on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendNotifToMangerForPushElements on Time:  ", 2);
                await Task.Delay(new TimeSpan(0, 0, 2));
            }
        }

        /// <summary>
        /// Hourly pass on a fresh EvaluationRepositry.
        /// </summary>
        private async void SendNotificationToEmployeesInEvaluation()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        string domain;
                        var repo = new EvaluationRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.SendNotificationToEmployeesInEvaluation();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process SendNotificationToEmployeesInEvaluation on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendNotificationToEmployeesInEvaluation on Time:  ", 2);
                await Task.Delay(new TimeSpan(1, 0, 0));
            }
        }

        /// <summary>
        /// Uses AppraisalRepositry rather than EvaluationRepositry, with the same constructor
        /// arguments, every 2 seconds.
        /// </summary>
        public async void SendNotificationToEmployeesBeforPeriodStarted()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {

                        string domain;
                        var repo = new AppraisalRepositry(SetConnection(out domain), Languages.enu, GetClientTimeZoneInfo(), domain);
                        repo.SendNotificationToEmployeesBeforKPIPeriodStarted();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process SendNotificationToEmployeesBeforPeriodStarted on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendNotificationToEmployeesBeforPeriodStarted on Time:  ", 2);
                await Task.Delay(new TimeSpan(0, 0, 2));
            }
        }
        /// <summary>
        /// Hourly. It shares _workFlowNotification with ProcessSendReminderUpLevel and
        /// ProcessAutoApprovalRequest, and each of them replaces that field under the lock before
        /// its call.
        /// </summary>
        private async void ProcessSendReminderFirstLevel()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        SetWorkFlowConnectionString();
                        _workFlowNotification.SendReminderFirstLevel();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process SendReminderFirstLevel on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendReminderFirstLevel on Time:  ", 2);
                await Task.Delay(new TimeSpan(1, 0, 0));
            }
        }
        /// <summary>
        /// Daily, counted from the end of each pass, like the other 24-hour loops.
        /// </summary>
        private async void ProcessSendReminderUpLevel()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        SetWorkFlowConnectionString();
                        _workFlowNotification.SendReminderUpLevel();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process Notification Reminder on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendReminderUpLevel on Time:  ", 2);
                await Task.Delay(new TimeSpan(24, 0, 0));
            }
        }

        /// <summary>
        /// Disposes only the tasks of areas whose flag is on now, reading the flags again.
        /// Disposing does not stop the loops: their later passes run as continuations that no
        /// stored Task holds, so they go on until the process ends.
        /// </summary>
        protected override void OnStop()
        {
            if (IsWorkFlow)
            {
                DisposeTask(ref _processSendReminderFirstLevelTask);
                DisposeTask(ref _processSendReminderUpLevelTask);
                DisposeTask(ref _ProcessAutoApproval);
                DisposeTask(ref _ProcessSendReminderOrientation);
            }
            if (IsAdminComm)
            {
                DisposeTask(ref _processNotificationReminderTask);
                DisposeTask(ref _processEmpTransactionNotificationReminder);
                DisposeTask(ref _processSendNotificationUserAuthorites);
            }

            if (IsAppraisal)
            {
                DisposeTask(ref _processStratEvaluationTask);
                DisposeTask(ref _sendNotifToMangerForPushElements);
                DisposeTask(ref _processCalcStaffIncentiveTask);
                DisposeTask(ref _processAttendanceEvaluationTask);
                DisposeTask(ref _processSendNotificationToEmployeesInEvaluationTask);
                DisposeTask(ref _processSendNotificationToEmployeesBeforPeriodStartedTask);
            }

        }
        /// <summary>
        /// Task.Dispose throws InvalidOperationException for a task that has not completed; the
        /// empty catch swallows that and anything else, so one task cannot keep the rest from being
        /// disposed. The field passed by ref is left unchanged.
        /// </summary>
        private void DisposeTask(ref Task task)
        {
            try
            {
                if (task != null)
                {
                    task.Dispose();
                }
              
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Appends to one error file per local calendar day, for example Error2024-03-05.txt. The
        /// Error folder must already exist under the base directory, or File.CreateText throws.
        /// </summary>
        // The loops write outside the shared lock; one writer at a time keeps two of them from opening the same day file.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void CreateErrorFileAndWritErro(Exception ex, string asyncError)
        {
            // Writes the exception text, then the caller's message and the current time, framed by
            // CRLF line breaks; a null exception leaves only the message and time.
            StreamWriter sw;
            // The date comes from the server's local clock, so a pass logged just after midnight
            // goes to the next day's file.
            string path = @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            // A new file is started with File.CreateText; an existing one is opened with append
            // set, so the day's earlier entries are kept.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + path))
            {
                sw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + path);
                sw.Write("\r\n" + ex?.ToString() + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();
            }
            else
            {
                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + path, true);
                sw.Write("\r\n" + ex?.ToString() + asyncError + DateTime.Now.ToString() + "\r\n");
                sw.Close();
            }
        }
        /// <summary>
        /// Logs the next expected run time. intervalType chooses the unit: 2 seconds, 1 minutes, 0
        /// hours, 3 days (midnight of that day), 4 months (midnight of that day). Any other value
        /// creates or opens the file and writes nothing. For example, type 2 with an interval of 2
        /// at 10:00:00 logs 10:00:02.
        /// </summary>
        // The loops write outside the shared lock; one writer at a time keeps two of them from opening the same day file.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void CreateInfoFileAndWritePlay(int intervalType, string asyncPlay, int transferInterval)
        {
            // Picks the file by the same daily naming as the error file, under Info instead of
            // Error, and that folder must exist too.
            const string pathstart = @"\Info\Info";
            StreamWriter sw;
            var path = pathstart + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + path))
            {
                sw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + path);
                // The time is written with DateTime's default ToString, so its format follows the
                // current culture.
                switch (intervalType)
                {
                    case 2: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddSeconds(transferInterval) + "\r\n"); break;
                    case 1: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddMinutes(transferInterval) + "\r\n"); break;
                    case 0: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddHours(transferInterval) + "\r\n"); break;
                    case 3: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddDays(transferInterval).Date + "\r\n"); break;
                    case 4: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddMonths(transferInterval).Date + "\r\n"); break;
                }
                sw.Close();
            }
            else
            {
                // Appends the same entry to an existing day file.
                sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + path, true);
                switch (intervalType)
                {
                    case 2: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddSeconds(transferInterval) + "\r\n"); break;
                    case 1: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddMinutes(transferInterval) + "\r\n"); break;
                    case 0: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddHours(transferInterval) + "\r\n"); break;
                    case 3: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddDays(transferInterval).Date + "\r\n"); break;
                    case 4: sw.Write("\r\n" + asyncPlay + DateTime.Now.AddMonths(transferInterval).Date + "\r\n"); break;
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Hourly, using the common repository that only this loop replaces and reads.
        /// </summary>
        private async void ProcessSendReminderOrientation()
        {
            while (true)
            {
                try
                {
                    lock (_lockObject)
                    {
                        SetCommonConnectionString();
                        _CommonNotification.SendReminderOrientation();
                    }
                }
                catch (Exception ex)
                {

                    CreateErrorFileAndWritErro(ex, " In Process SendReminderOrientation on Time:  ");
                }
                CreateInfoFileAndWritePlay(2, "Next play for SendReminderOrientation on Time:  ", 2);
                await Task.Delay(new TimeSpan(1, 0, 0));
            }
        }

        /// <summary>
        /// Standard component disposal: the designer container is disposed only on an explicit
        /// Dispose, then ServiceBase disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName is the name the service host uses to identify this service, so it must match
        /// the name the service is installed under.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ServiceName = "NotificationThreads";
        }
    }
}
