using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Attendance;
using Models.Base;

namespace BLL.Personal
{
    /// <summary>
    /// The fingerprint machines of the branch (table Machine), with who created and last changed each.
    /// </summary>
    public class MachineRepository : BaseRepository, IDisposable
    {
        private const string Columns = "[MachineCode], [Name], [CreatedBy] AS [Audit_CreatedBy], [CreationDate] AS [Audit_CreationDate], " +
                                       "[ModifiedBy] AS [Audit_ModifiedBy], [ModificationDate] AS [Audit_ModificationDate]";

        public MachineRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<MachineModel> GetAll()
        {
            return DapperDataLayer.Query<MachineModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[Machine] ORDER BY [MachineCode]").ToList();
        }

        /// <summary>
        /// The machine with this code, or null.
        /// </summary>
        public MachineModel GetById(int machineCode)
        {
            return DapperDataLayer.Query<MachineModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[Machine] WHERE [MachineCode] = @MachineCode",
                new Dictionary<string, object> { { "MachineCode", machineCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Adds the machine and returns its new code; OperationResult is the rows written.
        /// </summary>
        public int Add(MachineModel model)
        {
            int machineCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[Machine] ([Name], [CreatedBy], [CreationDate]) VALUES (@Name, @CreatedBy, @CreationDate); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "CreatedBy", model.Audit_CreatedBy }, { "CreationDate", model.Audit_CreationDate } });
            OperationResult = machineCode > 0 ? 1 : 0;
            return machineCode;
        }

        /// <summary>
        /// Changes the machine's name and who changed it when; its creator stays. OperationResult is the rows written.
        /// </summary>
        public void Edit(MachineModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Machine] SET [Name] = @Name, [ModifiedBy] = @ModifiedBy, [ModificationDate] = @ModificationDate WHERE [MachineCode] = @MachineCode",
                new Dictionary<string, object>
                {
                    { "Name", model.Name }, { "ModifiedBy", model.Audit_ModifiedBy }, { "ModificationDate", model.Audit_ModificationDate },
                    { "MachineCode", model.MachineCode }
                });
        }

        /// <summary>
        /// Deletes the machine; OperationResult is the rows deleted.
        /// </summary>
        public void Delete(int machineCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[Machine] WHERE [MachineCode] = @MachineCode",
                new Dictionary<string, object> { { "MachineCode", machineCode } });
        }

        public void Dispose()
        {
        }
    }
}
