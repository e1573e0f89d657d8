/*
 * Declares the same path-to-entries signature as the general bank interface, but as a separate
 * type with no shared base.
 */
using System;
using System.Collections.Generic;
using BusinessEntity;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf.Interface
{
    public interface IBankPdfStratergy
    {
        List<BankStatementEntity> GetBankStatementEntities(String bankStatementFilePath);
    }
}
