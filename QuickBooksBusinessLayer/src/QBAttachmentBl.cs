/*
 * Turns attachment records fetched through QuickBooksService into AttachmentEntity objects, one
 * for each record that is linked to an entity. The configuration given to the constructor is kept
 * in a public property and handed to a new service on every GetAttachments call, and the filter
 * criteria go to the service unchanged. Records are read in the order returned, filtered, and
 * mapped field by field. Any exception is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using log4net;
using Intuit.Ipp.Data;
using QuickBooksBusinessLayer.Interface;
using QuickBooksServiceLayer;
using QuickBooksServiceLayer.Interface;
using Utility;

namespace QuickBooksBusinessLayer
{
    /// <summary>
    /// Defines the <see cref="QBAttachmentBl" />.
    /// </summary>
    /// 
    public class QBAttachmentBl: IQBAttachmentBl
    {
        #region Public Properties
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Logger named after this class, because in a field initializer GetCurrentMethod resolves
        /// to a member of this class.
        /// </summary>
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        public QBAttachmentBl(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
        }
        #endregion

        /// <summary>
        /// Defines the <see cref="GetAttachments" />.
        /// </summary>
        /// <returns></returns>
        ///
        public List<AttachmentEntity> GetAttachments(FilterCriteria filterCriteria)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                var attachmentData = quickBooksService.GetAttachments(filterCriteria);
                var attachmentEntities  = new List<AttachmentEntity>();

                foreach(var attachable in attachmentData)
                {
                    // Records with no reference, or whose first reference has no EntityRef, are
                    // skipped. Only the first reference is read, so an attachment linked to
                    // several entities reports just the first one's Id and type.
                    if(attachable.AttachableRef != null && attachable.AttachableRef.Any() && attachable.AttachableRef[0].EntityRef != null)
                    {
                        AttachmentEntity attachmentEntity = new AttachmentEntity();
                        attachmentEntity.TempDownloadUrl = attachable.TempDownloadUri;
                        attachmentEntity.RelativeUrl = attachable.FileAccessUri;
                        attachmentEntity.FileName = attachable.FileName;
                        attachmentEntity.Id = attachable.AttachableRef[0].EntityRef.Value;
                        attachmentEntity.Type = attachable.AttachableRef[0].EntityRef.type;
                        // DateTime.MaxValue is the fallback that ?? supplies when the expression
                        // yields null.
                        attachmentEntity.AttachmentDate = attachable?.MetaData.CreateTime ?? DateTime.MaxValue;
                        attachmentEntities.Add(attachmentEntity);
                    }
                }
                return attachmentEntities;

            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting all attachments. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                // A bare throw rethrows the same exception with its original stack trace after
                // logging.
                throw;
            }
        }
    }
}
