/*
 * Event arguments carrying a list of BankStatementEntity items to handlers.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntity.QuickBooks
{
    public class ImportBankStatmentEventArgs : EventArgs
    {
        public List<BankStatementEntity> BankStatementEntities { get; set; }

        public ImportBankStatmentEventArgs(List<BankStatementEntity> bankStatementEntities)
        {
            BankStatementEntities = bankStatementEntities;
            // Substitutes an empty list for null so handlers can enumerate without a null check.
            if (BankStatementEntities == null) BankStatementEntities = new List<BankStatementEntity>();
        }
    }
}
