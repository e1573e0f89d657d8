/*
 * Supplies the Jio TCS/TDS questionnaire with the ledgers saved for the current company and stores
 * the user's choices back, keyed by each combo box's name. The inherited form does the rest of the
 * work, with "Jio" passed as its source name.
 */
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    /// <summary>
    /// Jio's TCS/TDS report to journals; the chosen ledgers are kept in Jio's TCS ledger store.
    /// </summary>
    public class JioTcsTdsProcessingQuestionnaireForm : TcsTdsProcessingQuestionnaireForm
    {
        public JioTcsTdsProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata, "Jio")
        {
        }

        /// <summary>
        /// Returns null when the helper returns null. Two saved rows with the same ledger name make
        /// ToDictionary throw.
        /// </summary>
        protected override Dictionary<string, string> GetSavedLedgers() =>
            UiHelper.GetJioTcsLedgerMapper(CompanyId)?.ToDictionary(m => m.JioTcsLedgerName, m => m.JioTcsLedgerValue);

        protected override void SaveLedgers()
        {
            UiHelper.DeleteJioTcsLedgerMapper(CompanyId);
            // Each combo box gives one mapping: its Name is the key and its current Text is the
            // chosen ledger.
            UiHelper.AddJioTcsLedgerMapper(CompanyId, comboBoxes.Select(c => new JioTcsMapping(c.Name, c.Text)).ToList(), Environment.UserName);
        }
    }
}
