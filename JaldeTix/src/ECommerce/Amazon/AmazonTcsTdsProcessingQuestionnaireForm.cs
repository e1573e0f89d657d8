/*
 * Runs the shared TCS/TDS questionnaire under the "Amazon" label and keeps its ledger choices per
 * company. Loading turns the saved rows into a name-to-value dictionary. Saving stores each combo
 * box's name and text.
 */
using BusinessEntity.ECommerce.Amazon;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon
{
    /// <summary>
    /// Amazon's TCS/TDS report to journals; the chosen ledgers are kept in Amazon's TCS ledger store.
    /// </summary>
    public class AmazonTcsTdsProcessingQuestionnaireForm : TcsTdsProcessingQuestionnaireForm
    {
        public AmazonTcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Amazon")
        {
        }

        /// <summary>
        /// Yields null when the store returns null. ToDictionary throws on a repeated ledger name.
        /// </summary>
        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetAmazonTcsLedgerMapper(CompanyId)?.ToDictionary(m => m.AmazonTcsLedgerName, m => m.AmazonTcsLedgerValue);

        protected override void SaveLedgers()
        {
            // Clearing first leaves only the current selections stored.
            UiHelper.DeleteAmazonTcsLedgerMapper(CompanyId);
            UiHelper.AddAmazonTcsLedgerMapper(CompanyId, comboBoxes.Select(c => new AmazonTcsMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }
    }
}
