using System;
using System.Collections.Generic;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    /// Common records of the branch written by the web site's base controllers: the log of e-mails
    /// that could not be sent (EmailNotificationLog).
    /// </summary>
    public class CommonFunctionRepository : BaseRepository
    {
        public CommonFunctionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Logs an e-mail send and its error. A failure to log is swallowed so that it never
        /// interrupts the mail that called it.
        /// </summary>
        public void SaveEmailNotificationLog(EmailNotificationLogDto model)
        {
            try
            {
                OperationResult = DapperDataLayer.Execute(ConnectionString,
                    "INSERT INTO [dbo].[EmailNotificationLog] ([TransactionCode], [ToUsers], [CCUsers], [Status], [ErrorMessage], [AppModuleCode], [RequestTypeId], [CreationDate], [CreatedBy]) " +
                    "VALUES (@TransactionCode, @ToUsers, @CCUsers, @Status, @ErrorMessage, @AppModuleCode, @RequestTypeId, GETDATE(), @CreatedBy)",
                    new Dictionary<string, object>
                    {
                        { "TransactionCode", model.TransactionCode },
                        { "ToUsers", model.ToUsers },
                        { "CCUsers", model.CCUsers },
                        { "Status", model.Status ? 1 : 0 },
                        { "ErrorMessage", model.ErrorMessage },
                        { "AppModuleCode", model.AppModuleCode },
                        { "RequestTypeId", model.RequestTypeId },
                        { "CreatedBy", model.CreatedBy }
                    });
            }
            catch (Exception)
            {
            }
        }
    }
}
