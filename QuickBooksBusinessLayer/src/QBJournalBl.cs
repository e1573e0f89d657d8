/*
 * Flattens journal entries fetched through QuickBooksService into JournalEntity objects in ledger
 * form. Each entry that has lines becomes one entity, which carries one JournalLedgerEntity for
 * each journal-entry line. A new service is built from the stored configuration on every call, the
 * filter criteria pass through unchanged, and exceptions are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using log4net;
using Intuit.Ipp.Data;
using QuickBooksServiceLayer;
using QuickBooksServiceLayer.Interface;
using Utility;

namespace QuickBooksBusinessLayer
{
    public class QBJournalBl : IQBJournalBl
    {
        #region Public Properties
        /// <summary>
        /// Gets ar sets the quick books configurations.
        /// </summary>
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        #endregion

        #region Constructors
        readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        public QBJournalBl(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
        }
        #endregion

        /// <summary>
        /// Gets the Journal entities.
        /// </summary>
        ///
        public List<JournalEntity> GetJournalEntities(FilterCriteria filterCriteria)
        {
            try
            {
                IQuickBooksService quickBooksService = new QuickBooksService(QuickBooksConfiguration);
                var journalEntries = quickBooksService.GetJournalEntries(filterCriteria);
                var journalEntities = new List<JournalEntity>();

                // An entry with a null or empty Line collection produces nothing. An entry whose
                // lines are all of other detail types still yields an entity, with an empty ledger
                // list.
                foreach (var journalEntry in journalEntries)
                {
                    //Get Journal Entries In Ledger Format
                    if (journalEntry.Line != null && journalEntry.Line.Any())
                    {
                        JournalEntity journalEntity = new JournalEntity();
                        journalEntity.TransactionDate = journalEntry.TxnDate;
                        // The entry's Id, not a document number, becomes the voucher number.
                        journalEntity.VoucherNumber = journalEntry.Id;
                        //Get Journal Entry Lines
                        foreach (var line in journalEntry.Line)
                        {
                            // Lines of any other detail type are dropped. A line whose detail
                            // object is not a JournalEntryLineDetail is dropped as well.
                            if (LineDetailTypeEnum.JournalEntryLineDetail.Equals(line.DetailType))
                            {
                                var journalEntryLineDetail = line.AnyIntuitObject as JournalEntryLineDetail;
                                if (journalEntryLineDetail != null)
                                {
                                    // Each row carries the account name (null when AccountRef is
                                    // absent), the posting type's enum name such as Debit or
                                    // Credit, and the line amount as delivered.
                                    var journalLedgerEntity = new JournalLedgerEntity(journalEntryLineDetail.AccountRef?.name, journalEntryLineDetail.PostingType.ToString(), line.Amount);
                                    journalEntity.JournalLedgerEntities.Add(journalLedgerEntity);
                                }
                            }
                        }
                        journalEntities.Add(journalEntity);
                    }
                }
                return journalEntities;

            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting sales invoices. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
