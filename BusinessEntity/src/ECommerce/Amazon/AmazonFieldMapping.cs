/*
 * Holds one mapping from a PririRa column name to an Amazon sales column name, together with
 * creation audit fields.
 */
using System;

namespace BusinessEntity.ECommerce.Amazon
{
    /// <summary>
    /// Pairs an PririRa column with an Amazon sales column.
    /// </summary>
    public class AmazonFieldMapping
    {
        public string PririRaColumnName { get; set; }
        public string AmazonColumnName { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public AmazonFieldMapping() { }

        /// <summary>
        /// Stores both names as given; CreatedBy stays null and CreatedDate stays
        /// default(DateTime).
        /// </summary>
        public AmazonFieldMapping(string pririRaColumnName, string amazonColumnName)
        {
            PririRaColumnName = pririRaColumnName;
            AmazonColumnName = amazonColumnName;
        }
    }
}
