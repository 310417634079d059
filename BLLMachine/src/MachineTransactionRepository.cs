using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using FingerprintMachine;
using Models.Attendance;
using Models.Base;

namespace BLL.Machine
{
    /// <summary>
    /// Contact with the branch's fingerprint machines and transfer of their punches into the branch's
    /// attendance movements (TimeCheckInOut). A machine's address is the setting "MachineAddress:{code}"
    /// ("host:port"). OperationResult: 1 done, -1 the machine can't be reached, -2 its password is wrong.
    /// </summary>
    public class MachineTransactionRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// The password last accepted by each machine (by database and machine code), used by the transfers.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> Passwords = new ConcurrentDictionary<string, string>();

        public MachineTransactionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Connects to the machine with the password and keeps the password for its transfers.
        /// </summary>
        public void MachineContact(int machineCode, string password)
        {
            var machine = new AttendanceMachine();
            OperationResult = Open(machine, machineCode, password);
            machine.Disconnect();
            if (OperationResult > 0)
            {
                Passwords[PasswordKey(machineCode)] = password;
            }
        }

        /// <summary>
        /// Transfers the machine's punches of today.
        /// </summary>
        public void ProcessTransferMachineTransactionToday(int machineCode)
        {
            Transfer(machineCode, DateTime.Today);
        }

        /// <summary>
        /// Transfers all the machine's punches.
        /// </summary>
        public void ProcessTransferMachineTransactionAll(int machineCode)
        {
            Transfer(machineCode, null);
        }

        /// <summary>
        /// The punches transferred from the machines (movements not registered by a user), the latest first.
        /// </summary>
        public List<TimeCheckInOutPureDataModel> GetTimeCheckInOutPureData()
        {
            return DapperDataLayer.Query<TimeCheckInOutPureDataModel>(ConnectionString,
                "SELECT [EmployeeCode], [AddBy], [MDT], [MyDate], [AddDate] FROM [dbo].[TimeCheckInOut] WHERE [AddBy] IS NULL ORDER BY [MDT] DESC").ToList();
        }

        /// <summary>
        /// Writes the machine's punches (of the day, when given) that are not stored yet; a punch already
        /// stored is not written twice.
        /// </summary>
        private void Transfer(int machineCode, DateTime? day)
        {
            var machine = new AttendanceMachine();
            Passwords.TryGetValue(PasswordKey(machineCode), out string password);
            OperationResult = Open(machine, machineCode, password);
            if (OperationResult < 0)
            {
                machine.Disconnect();
                return;
            }
            var punches = machine.ReadPunches().Where(p => day == null || p.Time.Date == day.Value).ToList();
            machine.Disconnect();

            DateTime now = DateTime.Now;
            foreach (var punch in punches)
            {
                DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[TimeCheckInOut] ([EmployeeCode], [AddBy], [MDT], [MyDate], [AddDate]) " +
                    "SELECT @EmployeeCode, NULL, @MDT, @MyDate, @AddDate WHERE NOT EXISTS " +
                    "(SELECT 1 FROM [dbo].[TimeCheckInOut] WHERE [EmployeeCode] = @EmployeeCode AND [MDT] = @MDT)",
                    new Dictionary<string, object>
                    {
                        { "EmployeeCode", punch.EnrollNumber }, { "MDT", punch.Time }, { "MyDate", punch.Time.Date }, { "AddDate", now }
                    });
            }
            OperationResult = 1;
        }

        /// <summary>
        /// Connects to the machine and gives its password: 1 accepted, -1 not reached, -2 password refused.
        /// </summary>
        private static int Open(AttendanceMachine machine, int machineCode, string password)
        {
            string address = ConfigurationManager.AppSettings["MachineAddress:" + machineCode];
            int colon = address?.LastIndexOf(':') ?? -1;
            if (colon <= 0 || !int.TryParse(address.Substring(colon + 1), out int port)
                || !machine.Connect(address.Substring(0, colon), port))
            {
                return -1;
            }
            return password != null && machine.CheckPassword(password) ? 1 : -2;
        }

        private string PasswordKey(int machineCode)
        {
            return ConnectionString + "|" + machineCode;
        }

        public void Dispose()
        {
        }
    }
}
