using System;

namespace BusinessEntity.Interface
{
    /// <summary>
    /// Default narration for a ledger inside one PririRaContext.
    /// </summary>
    public interface ILedgerNarrationEntity
    {
        string LedgerName { get; set; }
        string Narration { get; set; }
        PririRaContext PririRaContext { get; set; }
        string CreatedBy { get; set; }
        DateTime CreatedDate { get; set; }
    }
}
