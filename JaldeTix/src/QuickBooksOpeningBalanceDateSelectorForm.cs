/*
 * Asks for one date, passes it through the OpeningBalanceDateSeleted event, and closes.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using System;
using System.Windows.Forms;

namespace JaldeTix
{
    /// <summary>
    /// Asks for the date on which the QuickBooks balances are taken as opening balances.
    /// </summary>
    public partial class QuickBooksOpeningBalanceDateSelectorForm : Form
    {
        public IQuickBooksConfiguration QuickBooksConfiguration { get; }
        public event EventHandler<OpeningBalanceDateSelectorEventArgs> OpeningBalanceDateSeleted;

        public QuickBooksOpeningBalanceDateSelectorForm(IQuickBooksConfiguration quickBooksConfiguration)
        {
            InitializeComponent();
            // The configuration is only stored and exposed as a property; nothing in this form
            // reads it.
            QuickBooksConfiguration = quickBooksConfiguration;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // .Date drops the picker's time of day, so listeners get midnight of the chosen day.
            OpeningBalanceDateSeleted?.Invoke(this, new OpeningBalanceDateSelectorEventArgs(dtpOpeningBalanceDate.Value.Date));
            Close();
        }
    }
}
