/*
 * Creates, reads, filters, updates and deletes dictionary documents in the database held by the
 * injected IDbContext. Lookups by id go through the id view, and lookups by type go through the
 * id-by-type view. Writes go through dbContext.Database. Each write first validates its arguments,
 * then checks existence through the id view, then runs the database call. Failures are logged and
 * turned into the matching DataAccess exception, with the original kept as the inner exception
 * where one was caught.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL
{
    /// <summary>
    /// Provides to create, update, delete of dictionary objects from the manager of the database. 
    /// </summary>
    public class DictionaryRepository : IDictionaryRepository
    {
        #region Constructor and Members
        private readonly ILogger? logger;
        private readonly IDbContext? dbContext;
        private readonly IIdView? idView;
        private readonly IIdByTypeView? idByTypeView;        

        private string? docType;

        private const string NotFound = "Referenced object is not in db!";
        private const string InvalidParameter = "Invalid parameter!";
        public DictionaryRepository(IDbContext dbContext, ILogger logger, IIdView idView, IIdByTypeView idByTypeView, IToolView toolView, IProjectView projectView)
        {            
            this.logger = logger;
            this.idView = idView;
            this.idByTypeView = idByTypeView; 
            this.dbContext = dbContext;
        }
        #endregion

        #region IDictionaryRepository Members
        public string? DocType { get { return docType; } set { docType = value; } }

        public void Create(string id, IDictionary<string, object?> entity)
        {
            // A blank id, a null entity or an entity with no keys is rejected before any database
            // access.
            if (string.IsNullOrWhiteSpace(id) || entity == null || !entity.Any())
            {
                logger!.Error(InvalidParameter);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            // A duplicate id is refused with DataAccessMultipleIdException, so Create never
            // overwrites an existing document.
            if (ExistsInDb(id, out _))
            {
                string mids = $"Another entity with {id} already exists!";
                logger!.Error(mids);
                throw new DataAccessMultipleIdException(mids);
            }

            try
            {
                dbContext!.Database.Create(id, entity);
            }
            catch (Exception ex)
            {
                var errMsg = "Cannot create the document";
                logger!.Fatal(errMsg);
                throw new DataAccessOperationFailedException(errMsg, ex);
            }
        }

        public IDictionary<string, object?> Read(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                logger!.Error(InvalidParameter);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            try
            {
                // Single throws both when no document has this id and when more than one does.
                // Both cases, and any query failure, become DataAccessOperationFailedException
                // with the NotFound message. The original exception is not attached and nothing is
                // logged.
                var result = idView!.ReadQuery(id).Single();
                return result;
            }
            catch (Exception)
            {
                throw new DataAccessOperationFailedException(NotFound);
            }
        }

        /// <summary>
        /// This is an iterator, so the null checks on filter and docType run only when enumeration
        /// starts, not when FindBy is called.
        /// </summary>
        public IEnumerable<IDictionary<string, object?>> FindBy(Func<IDictionary<string, object?>, bool> filter, string docType)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            if (string.IsNullOrEmpty(docType))
            {
                throw new ArgumentNullException(nameof(docType));
            }

            // Documents of the type are streamed from the view and tested one at a time, so the
            // filter runs lazily as the caller enumerates.
            foreach (var item in this.idByTypeView!.ReadByType(docType))
            {
                if (filter(item))
                {
                    yield return item;
                }
            }
        }

        public void Update(string id, IDictionary<string, object?> entity)
        {
            if (string.IsNullOrWhiteSpace(id) || entity == null || !entity.Any())
            {
                logger!.Error(InvalidParameter);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            // Update requires an existing document. A missing id is logged as a warning and raised
            // as DataAccessNotFoundException before any write is attempted.
            if (!ExistsInDb(id, out _))
            {
                logger!.Warn(NotFound);
                throw new DataAccessNotFoundException(NotFound);
            }

            try
            {
                dbContext!.Database.Update(id, entity);
            }
            catch (Exception ex)
            {
                var errMsg = "Cannot update the document";
                logger!.Fatal(errMsg);
                throw new DataAccessOperationFailedException(errMsg, ex);
            }
        }

        public void Delete(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                logger!.Error(InvalidParameter);
                throw new DataAccessInvalidParameterException(InvalidParameter);
            }

            // Delete applies the same existence rule as Update, so deleting an absent id throws
            // instead of silently succeeding.
            if (!ExistsInDb(id, out _))
            {
                logger!.Warn(NotFound);
                throw new DataAccessNotFoundException(NotFound);
            }

            try
            {
                dbContext!.Database.Delete(id);
            }
            catch (Exception ex)
            {
                var errMsg = "Cannot delete the document";
                logger!.Fatal(errMsg);
                throw new DataAccessOperationFailedException(errMsg, ex);
            }
        }
        #endregion

        /// <summary>
        /// This uses FirstOrDefault, so an id with several matches still counts as existing, unlike
        /// Read, which demands exactly one. The out document is null when the id is absent.
        /// </summary>
        private bool ExistsInDb(string id, out IDictionary<string, object?> doc)
        {
            doc = idView!.ReadQuery(id).FirstOrDefault();
            return doc != null;
        }
    }
}
