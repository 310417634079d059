namespace BLL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;

    using AutoMapper;

    using BLL.Base;

    using DAL.Base45;
    using DAL.Common;

    using Models.Base;
    using Models.Common;

    /// <summary>
    /// The news repository.
    /// </summary>
    public class NewsRepository : BaseRepository, IRepository<NewsModel, int>, IDisposable
    {
        #region Fields

        /// <summary>
        /// The _disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The _db context.
        /// </summary>
        private readonly CommonEntities _dbContext;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NewsRepository"/> class.
        /// </summary>
        /// <param name="connectionString">
        /// The connection string.
        /// </param>
        /// <param name="language">
        /// The language.
        /// </param>
        public NewsRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppresses finalization because the context has already been released.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The get all.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<NewsModel> GetAll()
        {
            return Mapper.Map<List<News>, List<NewsModel>>(this._dbContext.News.ToList());
        }

        /// <summary>
        /// The get by id.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The <see cref="NewsModel"/>.
        /// </returns>
        public NewsModel GetById(int id)
        {
            // Single throws when no news item has this code, so a missing id surfaces as an
            // exception rather than null.
            return Mapper.Map<News, NewsModel>(this._dbContext.News.Single(p => p.NewsCode == id));
        }

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int Add(NewsModel model)
        {
            var aboutProject = Mapper.Map<NewsModel, News>(model);
            this._dbContext.News.Add(aboutProject);
            this.OperationResult = this._dbContext.SaveChanges();

            return aboutProject.NewsCode;
        }

        /// <summary>
        /// The edit.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        public void Edit(NewsModel model)
        {
            // Loads the tracked entity first; Single throws if the code does not exist.
            var aboutProject = this._dbContext.News.Single(p => p.NewsCode == model.NewsCode);

            // Copies the model's properties onto the tracked entity by matching names, so only
            // properties the entity shares with the model are updated.
            this._dbContext.Entry(aboutProject).CurrentValues.SetValues(model);
            this.OperationResult = this._dbContext.SaveChanges();
            // SaveChanges returns 0 when no values changed, and that is still reported as success.
            // For example, saving an unchanged item gives 0, which becomes 1.
            if (this.OperationResult == 0)
            {
                this.OperationResult = 1;
            }
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        public void Delete(int id)
        {
            // Single throws when the code is unknown, so nothing is removed and OperationResult
            // keeps its previous value.
            var aboutProject = this._dbContext.News.Single(p => p.NewsCode == id);

            this._dbContext.News.Remove(aboutProject);

            this.OperationResult = this._dbContext.SaveChanges();
        }

        /// <summary>
        /// The get active news.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public List<NewsModel> GetActiveNews()
        {
            // Projects only the code and both names; other model fields are left at their
            // defaults.
            return
                this._dbContext.News.Where(p => p.IsActive)
                    .Select(s => new NewsModel { NewsCode = s.NewsCode, Name = s.Name, Arabic_Name = s.Arabic_Name })
                    .ToList();
        }


        /// <summary>
        /// The get active daltato news.
        /// </summary>
        /// <param name="basicDbConnection">
        /// The basic db connection.
        /// </param>
        /// <param name="groupCode">
        /// The group code.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<List<NewsModel>> GetActiveDaltaToNews(string basicDbConnection, int groupCode)
        {
            // Any failure in settings, either query or the mapping returns an empty list rather
            // than throwing, so callers cannot tell an error from having no supplier news.
            try
            {
                // A missing ClientCode setting converts to 0. A value that is not a number throws,
                // and the catch below turns that into an empty list.
                int clientCode = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["ClientCode"]);

                // Reads the group's flag from this repository's own database, while the news
                // itself comes from basicDbConnection. A group code with no row yields 0, so only
                // news for all users is returned.
                int showDaltaToNews = DapperDataLayer.Query<int>(
                    this.ConnectionString,
                    "select ShowDALTATONews from securitygroup where SecurityGroupCode = @GroupCode",
                    new Dictionary<string, object> { { "GroupCode", groupCode } }).ToList().FirstOrDefault();

                // Keeps news whose date range covers today, compared by calendar date in UTC, so a
                // ToDate equal to today still counts. Customer news must be for all customers or
                // listed for this client in newscustomer; news not marked for all users shows only
                // when the group's flag is 1.
                const string Qry =
                    @"SELECT 
                n.NewsCode,
                n.Name,
                n.Arabic_Name,
                n.allusers
            FROM News n
            WHERE 
                CAST(n.ToDate AS DATE) >= CAST(GETUTCDATE() AS DATE)
                and CAST(n.FromDate AS DATE) <= CAST(GETUTCDATE() AS DATE)
                AND (
                    n.AllCustomers = 1
                    OR EXISTS (
                        SELECT 1
                        FROM newscustomer nc
                        WHERE nc.NewsCode = n.NewsCode
                          AND nc.CustomerCode =@ClientCode
                    ))
                    And(n.allusers =1 Or @ShowDaltaToNews = 1 )";

                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "ClientCode", clientCode },
                    { "ShowDaltaToNews", showDaltaToNews }
                };


                var data = DapperDataLayer.Query<NewsModel>(basicDbConnection, Qry, parameters).ToList();

                if (data != null && data.Count > 0)
                {
                    // Marks every row as supplier news so callers can tell it apart from local
                    // items returned by GetActiveNews.
                    data.ForEach(n => { n.FromDALTATO = true; });
                }

                return data;
            }
            catch
            {
                return new List<NewsModel>();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The context is disposed at most once, and only on the explicit Dispose path; a
            // finalizer call with disposing false releases nothing.
            if (!this._disposed)
            {
                if (disposing)
                {
                    this._dbContext.Dispose();
                }
            }

            this._disposed = true;
        }

        #endregion
    }
}
