using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Logging;

namespace BLL.Common
{
    /// <summary>
    /// The sign-in page's background images, each shown between two dates for one client
    /// (BackgroundEvent). The periods of one client may not overlap.
    /// </summary>
    public class BackgroundEventRepository : BaseRepository
    {
        private const string Columns = "[Code], [ClientCode], [FileName], [DateFtom], [DateTo]";

        public BackgroundEventRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<BackgroundEventModel> GetAll()
        {
            return DapperDataLayer.Query<BackgroundEventModel>(ConnectionString,
                $"SELECT {Columns} FROM [dbo].[BackgroundEvent] ORDER BY [DateFtom] DESC").ToList();
        }

        public BackgroundEventModel GetById(int code)
        {
            return DapperDataLayer.Query<BackgroundEventModel>(ConnectionString,
                    $"SELECT {Columns} FROM [dbo].[BackgroundEvent] WHERE [Code] = @Code",
                    new Dictionary<string, object> { { "Code", code } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The image of this site's client (appSettings ClientCode) whose period holds today, read
        /// from the given database; null when there is none.
        /// </summary>
        public BackgroundEventModel GetBackgroundImage(string appConnectionString)
        {
            return DapperDataLayer.Query<BackgroundEventModel>(appConnectionString,
                    $"SELECT TOP 1 {Columns} FROM [dbo].[BackgroundEvent] " +
                    "WHERE [ClientCode] = @ClientCode AND CAST([DateFtom] AS DATE) <= CAST(GETDATE() AS DATE) AND CAST([DateTo] AS DATE) >= CAST(GETDATE() AS DATE) " +
                    "ORDER BY [DateFtom] DESC",
                    new Dictionary<string, object> { { "ClientCode", Convert.ToInt32(ConfigurationManager.AppSettings["ClientCode"]) } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the new code; OperationResult is -2, and nothing is saved, when the period
        /// overlaps another image of the client.
        /// </summary>
        public int Add(BackgroundEventModel model)
        {
            if (Overlaps(model))
            {
                OperationResult = -2;
                return 0;
            }
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[BackgroundEvent] ([ClientCode], [FileName], [DateFtom], [DateTo]) " +
                "VALUES (@ClientCode, @FileName, @DateFtom, @DateTo); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                Parameters(model));
            OperationResult = code;
            return code;
        }

        /// <summary>
        /// OperationResult is -2, and nothing is saved, when the new period overlaps another image
        /// of the client.
        /// </summary>
        public void Edit(BackgroundEventModel model)
        {
            if (Overlaps(model))
            {
                OperationResult = -2;
                return;
            }
            DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[BackgroundEvent] SET [ClientCode] = @ClientCode, [FileName] = @FileName, [DateFtom] = @DateFtom, [DateTo] = @DateTo WHERE [Code] = @Code",
                Parameters(model));
            OperationResult = model.Code.GetValueOrDefault();
        }

        public void Delete(int code)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[BackgroundEvent] WHERE [Code] = @Code",
                new Dictionary<string, object> { { "Code", code } });
        }

        private bool Overlaps(BackgroundEventModel model)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[BackgroundEvent] WHERE [ClientCode] = @ClientCode AND [Code] <> @Code " +
                "AND CAST([DateFtom] AS DATE) <= CAST(@DateTo AS DATE) AND CAST([DateTo] AS DATE) >= CAST(@DateFtom AS DATE)",
                Parameters(model)) > 0;
        }

        private static Dictionary<string, object> Parameters(BackgroundEventModel model)
        {
            return new Dictionary<string, object>
            {
                { "Code", model.Code.GetValueOrDefault() },
                { "ClientCode", model.ClientCode },
                { "FileName", model.FileName },
                { "DateFtom", model.DateFtom },
                { "DateTo", model.DateTo }
            };
        }
    }
}
