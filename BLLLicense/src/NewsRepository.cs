/*
 * Reads and writes news items and the customer codes each item is addressed to, through one Entity
 * Framework context that is released by Dispose. Private Map and MapToList helpers convert between
 * News entities and NewsModel objects. They choose the direction from whichever argument is filled
 * in. Add and Edit keep the NewsCustomer rows matching the model's Customers list, and Delete
 * removes those rows before the news row. Each write puts its SaveChanges count in the inherited
 * OperationResult.
 */
using DAL.License;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Models.Base;
using Models.License;
using BLL.Base;

namespace BLL.License
{
    /// <summary>
    /// Repository for news items and the customers linked to them.
    /// </summary>
    public class NewsRepository : BaseRepository, IRepository<NewsModel, int>, IDisposable
    {
        private bool _disposed;
        private readonly LicenseEntities _dbContext;

        public NewsRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            _dbContext = new LicenseEntities(connectionString);
        }

        /// <summary>
        /// Passes an empty model list so that MapToList converts entities to models. With no news
        /// rows at all, neither branch matches and the empty model list is returned as it is.
        /// </summary>
        public List<NewsModel> GetAll()
        {
            List<News> entity = _dbContext.News.ToList();
            List<NewsModel> model = new List<NewsModel>();
            return MapToList(entity, model).newsModel;
        }

        /// <summary>
        /// NewsCustomers is included because Map reads it to fill Customers. An unknown id gives a
        /// null entity, so Map(null, null) returns null.
        /// </summary>
        public NewsModel GetById(int id)
        {
            var entity = _dbContext.News
               .Include(n => n.NewsCustomers)
               .Where(p => p.NewsCode == id).FirstOrDefault();
            return Map(entity, null).newsModel;
        }

        /// <summary>
        /// Saves the news row first to obtain its generated NewsCode, then links each customer code
        /// in a second save. The second SaveChanges also runs when there are no customers, and
        /// OperationResult is the sum of both saves.
        /// </summary>
        public int Add(NewsModel model)
        {
            News entity = Map(null, model).news;
            _dbContext.News.Add(entity);
            OperationResult = _dbContext.SaveChanges();

            if (model.Customers != null && model.Customers.Count > 0)
            {
                List<NewsCustomer> newsCustomers = new List<NewsCustomer>();
                for (int i = 0; i < model.Customers.Count; i++)
                {
                    NewsCustomer nc = new NewsCustomer();
                    nc.NewsCode = entity.NewsCode;
                    nc.CustomerCode = model.Customers[i];
                    newsCustomers.Add(nc);
                }
                _dbContext.NewsCustomers.AddRange(newsCustomers);
            }
            OperationResult += _dbContext.SaveChanges();
            return entity.NewsCode;
        }

        /// <summary>
        /// SetValues copies the model's properties whose names match entity properties. The
        /// customer links are then replaced completely: all old rows are removed and the model's
        /// list is added, all within one SaveChanges.
        /// </summary>
        public void Edit(NewsModel model)
        {
            var entity = _dbContext.News
                .Include(n => n.NewsCustomers)
                .Where(p => p.NewsCode == model.NewsCode).FirstOrDefault();

            try
            {
                _dbContext.Entry(entity).CurrentValues.SetValues(model);
                if (entity.NewsCustomers != null && entity.NewsCustomers.Count > 0)
                {
                    _dbContext.NewsCustomers.RemoveRange(entity.NewsCustomers);
                };
                if (model.Customers != null && model.Customers.Count > 0)
                {
                    List<NewsCustomer> newsCustomers = new List<NewsCustomer>();
                    for (int i = 0; i < model.Customers.Count; i++)
                    {
                        NewsCustomer nc = new NewsCustomer();
                        nc.NewsCode = entity.NewsCode;
                        nc.CustomerCode = model.Customers[i];
                        newsCustomers.Add(nc);
                    }
                    _dbContext.NewsCustomers.AddRange(newsCustomers);
                }
                OperationResult = _dbContext.SaveChanges();
            }
            catch (Exception)
            {

                throw;
            }

        }

        /// <summary>
        /// The customer rows are removed in the same save as the news row. An unknown id changes
        /// nothing and sets OperationResult to 0.
        /// </summary>
        public void Delete(int id)
        {
            var news = _dbContext.News.Include(n => n.NewsCustomers)
                .Where(p => p.NewsCode == id)
                .FirstOrDefault();

            if (news != null)
            {
                if (news.NewsCustomers != null && news.NewsCustomers.Count > 0)
                {
                    var customersToDel = _dbContext.NewsCustomers.Where(c => c.NewsCode == news.NewsCode);
                    _dbContext.NewsCustomers.RemoveRange(customersToDel);
                }
                _dbContext.News.Remove(news);
                OperationResult = _dbContext.SaveChanges();
            }
            else
            {
                OperationResult = 0;
            }

        }

        /// <summary>
        /// Converts entities to models when the entities are present and the model list is empty,
        /// and models to entities when the models are present and the entity list is empty. The
        /// side that was not produced is returned as null. In any other case both lists are
        /// returned unchanged. Customers are not mapped here.
        /// </summary>
        private (List<News> news, List<NewsModel> newsModel) MapToList(List<News> news, List<NewsModel> newsModel)
        {
            if (news != null && news.Count > 0 && newsModel.Count == 0)
            {
                newsModel = news.Select(n => new NewsModel
                {
                    NewsCode = n.NewsCode,
                    Name = n.Name,
                    Arabic_Name = n.Arabic_Name,
                    FromDate = n.FromDate,
                    ToDate = n.ToDate,
                    AllCustomers = n.AllCustomers,
                    AllUsers = n.AllUsers,

                }).ToList();
                return (null, newsModel);

            }
            if (newsModel != null && newsModel.Count > 0 && news.Count == 0)
            {
                news = newsModel.Select(n => new News
                {
                    NewsCode = n.NewsCode.GetValueOrDefault(),
                    Name = n.Name,
                    Arabic_Name = n.Arabic_Name,
                    FromDate = n.FromDate,
                    ToDate = n.ToDate,
                    AllCustomers = n.AllCustomers,
                    AllUsers = n.AllUsers,
                }).ToList();
                return (news, newsModel: null);
            }
            return (news, newsModel);
        }

        /// <summary>
        /// Converts an entity to a model when only the entity is given, and a model to an entity
        /// when only the model is given, and returns null for the other side. Both given or both
        /// null returns (null, null). The entity direction needs NewsCustomers to be loaded. The
        /// model direction leaves out Customers, which Add writes separately.
        /// </summary>
        private (News news, NewsModel newsModel) Map(News news, NewsModel newsModel)
        {
            // start from database table
            if (news != null && newsModel == null)
            {
                newsModel = new NewsModel
                {
                    NewsCode = news.NewsCode,
                    Name = news.Name,
                    Arabic_Name = news.Arabic_Name,
                    FromDate = news.FromDate,
                    ToDate = news.ToDate,
                    AllCustomers = news.AllCustomers,
                    AllUsers = news.AllUsers,
                    Customers = news.NewsCustomers.Select(s => s.CustomerCode).ToList()
                };
                return (null, newsModel);
            }
            //start from front end
            else if (newsModel != null && news == null)
            {
                news = new News
                {
                    NewsCode = newsModel.NewsCode.GetValueOrDefault(),
                    Name = newsModel.Name,
                    Arabic_Name = newsModel.Arabic_Name,
                    FromDate = newsModel.FromDate,
                    ToDate = newsModel.ToDate,
                    AllCustomers = newsModel.AllCustomers,
                    AllUsers = newsModel.AllUsers,
                };
                return (news, null);
            }
            return (null, null);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// As in the other repositories, the context is disposed once, and only when called from
        /// Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }

            _disposed = true;
        }

    }
}
