/*
 * Bundles the inputs for a Marg GSTR1 run: ledger and option lists, a file and folder name, and
 * column mappings. No list is created here, so each is null until a caller assigns it.
 */
using System.Collections.Generic;

namespace BusinessEntity.ECommerce.Marg
{
    public class MargGSTR1DataSettings
    {
        public List<MargGstLedgerSettings> MargGstLedgerSettingsList { get; set; }
        public List<MargGSTR1Settings> MargSettingsList { get; set; }
        public string MargFileName { get; set; }
        public string MargFolderName { get; set; }
        public List<MargFieldMapping> MargFieldMappingList { get; set; }
    }
}
