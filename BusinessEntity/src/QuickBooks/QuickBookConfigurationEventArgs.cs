using BusinessEntity.Interface;
using System;

namespace BusinessEntity.QuickBooks
{
    /// <summary>
    /// Carries a saved QuickBooks configuration to event handlers. It is fixed once constructed.
    /// </summary>
    public class QuickBookConfigurationEventArgs : EventArgs
    {
        public IQuickBooksConfiguration QuickBooksConfiguration { get; }

        public QuickBookConfigurationEventArgs(IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
        }
    }
}
