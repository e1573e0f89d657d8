/*
 * Reads and writes the company's saved TCS ledger choices for the shared TCS/TDS questionnaire,
 * which is given the marketplace name "Flipkart".
 */
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart
{
    /// <summary>
    /// Flipkart's TCS/TDS report to journals; the chosen ledgers are kept in Flipkart's TCS ledger store.
    /// </summary>
    public class FlipkartTcsTdsProcessingQuestionnaireForm : TcsTdsProcessingQuestionnaireForm
    {
        public FlipkartTcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Flipkart")
        {
        }

        /// <summary>
        /// The result is keyed by ledger name, so duplicate names in storage make ToDictionary
        /// throw. A null result from the helper is passed on as null.
        /// </summary>
        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetFlipkartTcsLedgerMapper(CompanyId)?.ToDictionary(m => m.FlipkartTcsLedgerName, m => m.FlipkartTcsLedgerValue);

        protected override void SaveLedgers()
        {
            UiHelper.DeleteFlipkartTcsLedgerMapper(CompanyId);
            // After the old set is deleted, each combo box's Name is stored as the key and its
            // Text as the chosen ledger, with the current Windows user name.
            UiHelper.AddFlipkartTcsLedgerMapper(CompanyId, comboBoxes.Select(c => new FlipkartTcsMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }
    }
}
