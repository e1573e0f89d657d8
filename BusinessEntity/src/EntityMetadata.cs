/*
 * Bundles the context of one operation: a company, transaction type, bank name, file path, ledgers
 * grouped by string key, and a server address and port.
 */
using BusinessEntity.Interface;
using System.Collections.Generic;

namespace BusinessEntity
{
    public class EntityMetadata : IEntityMetadata
    {
        /// <summary>
        /// Optional strings default to empty rather than null, and Ledgers always starts as a new
        /// empty dictionary.
        /// </summary>
        public EntityMetadata(CompanyMaster company, string transactionType = "", string bankName = "", string filePath = "")
        {
            Company = company;
            TransactionType = transactionType;
            BankName = bankName;
            FilePath = filePath;
            Ledgers = new Dictionary<string, List<Ledger>>();
        }

        public CompanyMaster Company { get; set; }

        /// <summary>
        /// Yields an empty string when Company is null; a null CompanyName on a present Company
        /// still passes through as null.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (Company == null)
                {
                    return string.Empty;
                }
                return Company.CompanyName;
            }
        }

        public string TransactionType { get; set; }

        public string BankName { get; set; }

        public string FilePath { get; set; }

        public Dictionary<string, List<Ledger>> Ledgers { get; set; }

        public string TallyServerUrl { get; set; } = "http://localhost";

        public string TallyServerPort { get; set; }
    }
}
