/*
 * Declares the company, transaction type, bank name, file path, Tally server URL and port, and
 * lists of Ledger keyed by string; only CompanyName is read-only.
 */
using System.Collections.Generic;

namespace BusinessEntity.Interface
{
    public interface IEntityMetadata
    {
        CompanyMaster Company { get; set; }
        string CompanyName { get; }
        string TransactionType { get; set; }
        string BankName { get; set; }
        string FilePath { get; set; }
        Dictionary<string, List<Ledger>> Ledgers { get; set; }
        string TallyServerPort { get; set; }
        string TallyServerUrl { get; set; }
    }
}
