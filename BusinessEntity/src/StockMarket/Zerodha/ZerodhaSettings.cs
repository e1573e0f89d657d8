/*
 * Holds column mappings for three kinds of Zerodha data (DP and AMC, tax P&L, and contract notes).
 * Each class pairs a PririRa column name with the matching Zerodha column name, plus who created
 * the mapping and when. The three classes have the same shape and differ only in the name of the
 * Zerodha column property.
 */
using System;

namespace BusinessEntity.StockMarket.Zerodha
{
    public class ZerodhaDpAndAmcFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string ZerodhaDpAndAmcColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Leaves every property at its default, so both column names start as null.
        /// </summary>
        public ZerodhaDpAndAmcFieldMapping()
        {

        }
        /// <summary>
        /// Sets only the two column names; CreatedBy stays null and CreatedDate stays
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        public ZerodhaDpAndAmcFieldMapping(string pririRaColumnName, string zerodhaDpAndAmcColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            ZerodhaDpAndAmcColumnName = zerodhaDpAndAmcColumnName;
        }
    }

    public class ZerodhaTaxPnlFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string ZerodhaTaxPnlColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public ZerodhaTaxPnlFieldMapping()
        {

        }
        public ZerodhaTaxPnlFieldMapping(string pririRaColumnName, string zerodhaTaxPnlColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            ZerodhaTaxPnlColumnName = zerodhaTaxPnlColumnName;
        }
    }
    public class ZerodhaContractNotesFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string ZerodhaContractNotesColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public ZerodhaContractNotesFieldMapping()
        {

        }
        public ZerodhaContractNotesFieldMapping(string pririRaColumnName, string zerodhaContractNotesColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            ZerodhaContractNotesColumnName = zerodhaContractNotesColumnName;
        }
    }
}
