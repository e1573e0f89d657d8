/*
 * Describes one company: name, state, GST registration number, address, email, a Guid identity,
 * and a Connected flag that starts false.
 */
using System;

namespace BusinessEntity
{
    public class CompanyMaster
    {
        public string CompanyName { get; set; }

        public string StateName { get; set; }

        public string GSTRegistrationNumber { get; set; }

        public string Address { get; set; }

        public string EMailAddress { get; set; }

        public Guid Guid { get; set; }

        public bool Connected { get; set; }
    }
}
