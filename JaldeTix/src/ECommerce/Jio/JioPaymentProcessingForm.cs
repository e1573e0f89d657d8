/*
 * Reuses the Flipkart payment screen for Jio files and overrides only the window title, the
 * marketplace name, and where the chosen ledger is saved and reloaded. Saving and reloading both
 * go through a newly created UIHelper rather than the injected helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Flipkart;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    /// <summary>
    /// Jio's payment file, laid out like Flipkart's, to bank settlements; the chosen ledger is kept
    /// in Jio's own payment settlement mappings.
    /// </summary>
    public class JioPaymentProcessingForm : FlipkartPaymentProcessingForm
    {
        public JioPaymentProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
            : base(fileUtility, uiHelper, entityMetadata)
        {
            // This is set after the base constructor runs, so it replaces any title the base gave.
            Text = "Jio Payment Processing Form";
        }

        /// <summary>
        /// The base reads this as the marketplace name.
        /// </summary>
        protected override String Marketplace => "Jio";

        protected override void SaveFlipkartPaymetProcessigSettings(List<FlipkartPaymentSettlementFieldMapping> flipkartPaymentSettlementFieldMappings)
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                uIHelper.DeleteJioPaymentSettlementFieldMappings(CompanyId);
                // Each Flipkart mapping becomes a Jio mapping with the same PririRaColumnName, and
                // its FlipkartColumnName becomes the Jio column.
                uIHelper.AddJioPaymentSettlementFieldMapping(CompanyId, flipkartPaymentSettlementFieldMappings.Select(m => new JioPaymentSettlementFieldMapping(m.PririRaColumnName, m.FlipkartColumnName)).ToList(), Environment.UserName);
            }
            catch (Exception ex)
            {
                // A failure in delete or add is logged through log4net under this type and shown
                // in a message box. It is not rethrown, so the caller carries on.
                String errorMessage = "Exception while handling Load button click event. Exception: " + ex.GetExceptionDetail();
                LogManager.GetLogger(GetType()).Error(errorMessage);
                MessageBox.Show(errorMessage, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void PopulateLedgerName()
        {
            // The saved ledger name is read from JioColumnName of the "LedgerName" mapping; if
            // several match, the last one wins.
            foreach (JioPaymentSettlementFieldMapping jioPaymentMapping in new UIHelper().GetJioPaymentSettlementFieldMappings(CompanyId))
            {
                // Null entries and blank values are skipped, so a blank saved value leaves the
                // current selection in place.
                if (jioPaymentMapping != null && !String.IsNullOrWhiteSpace(jioPaymentMapping.JioColumnName) && jioPaymentMapping.PririRaColumnName == "LedgerName")
                {
                    this.cbLedgerName.SelectedValue = jioPaymentMapping.JioColumnName;
                }
            }
        }
    }
}
