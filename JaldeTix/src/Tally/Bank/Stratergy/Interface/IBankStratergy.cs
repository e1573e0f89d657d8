/*
 * Declares reading a bank statement file, given by its path, into a list of statement entries.
 */
using System;
using System.Collections.Generic;
using BusinessEntity;

namespace JaldeTix.Tally.Bank.Stratergy.Interface
{
    public interface IBankStratergy
    {
        List<BankStatementEntity> GetBankStatementEntities(String bankStatementFilePath);
    }

}
