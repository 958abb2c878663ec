/*
 * Wraps a Project in a CbPersistentObject envelope and flattens it, through the base class's
 * ToDictionary, into the key/value dictionary stored as a document. DocType and EntityId on the
 * envelope are what the views later filter on. Any failure, including a null argument, leaves the
 * method as a DataAccessParseException with the cause as its inner exception.
 */
using CBPersistentObject = Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.CbPersistentObject<Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Project>;

using System;
using System.Collections.Generic;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities;
using Honeywell.DRABEBEX.ToolSuite.DAL.Exceptions;
using Honeywell.DRABEBEX.ToolSuite.DAL.Converter;
using Honeywell.DRABEBEX.ToolSuite.Logging;

namespace Honeywell.DRABEBEX.ToolSuite.DAL.Couchbase.Converter
{
    public class ProjectConverter : PersistentObjectConverter<Project>
    {
        public ProjectConverter(ILogger logger, IIdView idView, IDateTimeHelper dateTimeHelper) : base(logger, idView, dateTimeHelper) { }

        public override IDictionary<string, object> ToDocumentDictionary(Project source)
        {
            try
            {
                if (source == null)
                {
                    Logger.Error("Parameter must not be Null source!", 24, nameof(ToDocumentDictionary));
                    // Thrown inside the try, so the ArgumentNullException catch below rewraps it;
                    // callers never receive ArgumentNullException itself.
                    throw new ArgumentNullException(nameof(source));
                }

                // The timestamp is written onto the caller's object before wrapping, so the
                // caller's Project is changed even when conversion fails afterwards.
                source.LastUpdate = _dateTimeHelper.UtcNow();
                // DocType is the fixed name "Project", the value IdByTypeView filters on; EntityId
                // is the field IdView.ReadQuery matches.
                var cbPersistentObject = new CBPersistentObject()
                {
                    DocType = nameof(Project),
                    EntityId = source.Id,
                    Entity = source
                };
                return ToDictionary(cbPersistentObject);
            }
            catch (DataAccessException ex)
            {
                // The specific catches come before the general one; only this DataAccessException
                // path logs at debug level, and the null-argument path is not logged again here.
                Logger.Debug(FailedToDictionary, 38, nameof(ToDocumentDictionary));
                throw new DataAccessParseException(FailedToDictionary, ex);
            }
            catch (ArgumentNullException pex)
            {
                throw new DataAccessParseException(FailedToDictionary, pex);
            }
            catch (Exception ex)
            {
                Logger.Fatal("An unknown Error occurred! Cannot convert object to dictionary.", 48, nameof(ToDocumentDictionary));
                throw new DataAccessParseException("An unknown Error occurred! Cannot convert object to dictionary.", ex);
            }
        }
    }
}
