using System;
using System.Linq;
using BLL.Machine;
using FingerprintMachine;
using Models.Base;
using Xunit;

namespace Machine.Tests
{
    /// <summary>
    /// The transfer of a fingerprint machine's punches into the branch's attendance movements, through the program's
    /// own repository, over the machine stand-in (machine 7 at the address of App.config) and the SQL Server stand-in.
    /// </summary>
    public class MachineTransactionTests
    {
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public void A_transfer_needs_the_machine_reached_and_its_password_accepted()
        {
            // Another connection string: a password accepted by the other test for the branch is not kept here.
            var repository = new MachineTransactionRepository(BranchDatabase + ";Application Name=refused", Languages.English);

            repository.ProcessTransferMachineTransactionAll(7);
            Assert.Equal(-2, repository.OperationResult);

            repository.MachineContact(7, "999");
            Assert.Equal(-2, repository.OperationResult);

            repository.MachineContact(8, "1234");
            Assert.Equal(-1, repository.OperationResult);
        }

        [Fact]
        public void Todays_transfer_writes_todays_punches_once()
        {
            int employeeCode = new Random().Next(100000, int.MaxValue);
            DateTime today = DateTime.Today.AddHours(8).AddMinutes(5);
            lock (AttendanceMachine.Punches)
            {
                AttendanceMachine.Punches.Add(new MachinePunch { EnrollNumber = employeeCode, Time = today });
                AttendanceMachine.Punches.Add(new MachinePunch { EnrollNumber = employeeCode, Time = today.AddDays(-1) });
            }
            var repository = new MachineTransactionRepository(BranchDatabase, Languages.English);

            repository.MachineContact(7, "1234");
            Assert.Equal(1, repository.OperationResult);
            repository.ProcessTransferMachineTransactionToday(7);
            repository.ProcessTransferMachineTransactionToday(7);
            Assert.Equal(1, repository.OperationResult);

            var stored = repository.GetTimeCheckInOutPureData().Where(p => p.EmployeeCode == employeeCode).ToList();
            Assert.Single(stored);
            Assert.Equal(today, stored[0].MDT);
            Assert.Null(stored[0].AddBy);
        }
    }
}
