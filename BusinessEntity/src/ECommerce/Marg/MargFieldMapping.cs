/*
 * Pairs a PririRa column name with a Marg column name and adds audit fields. The two-argument
 * constructor sets only the names, so CreatedBy stays null and CreatedDate stays
 * DateTime.MinValue.
 */
using System;

namespace BusinessEntity.ECommerce.Marg
{
    public class MargFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string MargColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public MargFieldMapping() { }
        public MargFieldMapping(string pririRaColumnName, string margColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            MargColumnName = margColumnName;
        }
    }
}
