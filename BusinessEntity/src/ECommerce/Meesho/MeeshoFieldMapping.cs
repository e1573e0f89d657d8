using System;

namespace BusinessEntity.ECommerce.Meesho
{
    /// <summary>
    /// Pairs an PririRa column with the Meesho column that feeds it.
    /// </summary>
    public class MeeshoFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string MeeshoColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Parameterless constructor leaves both column names null.
        /// </summary>
        public MeeshoFieldMapping() { }

        public MeeshoFieldMapping(string pririRaColumnName, string meeshoColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            MeeshoColumnName = meeshoColumnName;
        }
    }
}
