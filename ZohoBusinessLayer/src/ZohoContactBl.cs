/*
 * Reads and creates Zoho contacts. GetZohoContacts fetches the contact list through
 * ZohoContactService, deserializes it and maps each contact onto a Ledger, folding the payable and
 * receivable outstanding amounts into one signed closing balance. AddZohoContacts sends a create
 * request and returns the deserialized response. Each call builds its own service from the
 * configuration it is given, and every failure is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using Newtonsoft.Json;
using log4net;
using Utility;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using ZohoServiceLayer.Contacts;

namespace ZohoBusinessLayer
{
    /// <summary>
    /// Zoho contact business layer.
    /// </summary>
    /// <seealso cref="ZohoBusinessLayer.Interface.IZohoContactBl" />
    public class ZohoContactBl : IZohoContactBl
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the zoho contacts.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <returns>List of Ledger objects</returns>
        public List<Ledger> GetZohoContacts(IZohoConfiguration zohoConfiguration)
        {
            try
            {
                string responseString = new ZohoContactService(zohoConfiguration).GetZohoContacts();
                var contactRootObject = JsonConvert.DeserializeObject<ContactRootObject>(responseString);
                var ledgers = new List<Ledger>();
                // A null root or a missing contacts array gives an empty list rather than an
                // error.
                if (contactRootObject != null && contactRootObject.contacts != null)
                {
                    foreach (var contact in contactRootObject.contacts)
                    {
                        decimal balance = default(decimal);
                        // Payables take precedence over receivables. A non-zero payable becomes a
                        // negative balance and the receivable is then ignored. Only when the
                        // payable is exactly zero is the receivable taken as a positive balance.
                        // Example: payable 0 and receivable 250 give 250; payable 40 and
                        // receivable 250 give -40.
                        if (contact.outstanding_payable_amount == 0)
                        {
                            balance = (decimal)contact.outstanding_receivable_amount;
                        }
                        else
                        {
                            balance = decimal.MinusOne * (decimal)contact.outstanding_payable_amount;
                        }
                        var ledger = new Ledger();
                        ledger.LedgerId = contact.contact_id;
                        ledger.Name = contact.contact_name;
                        // Parent holds the Zoho contact type, not an accounting group.
                        ledger.Parent = contact.contact_type;
                        ledger.ClosingBalance = balance;
                        ledger.PartyGSTIN = contact.gst_no;
                        ledger.GSTRegisterationType = contact.gst_treatment;
                        ledger.State = contact.place_of_contact;

                        ledgers.Add(ledger);
                    }
                }
                // The list keeps the order of the contacts in the response.
                return ledgers;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting zoho contacts. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Creates the zoho contact.
        /// </summary>
        /// <param name="zohoConfiguration">The zoho configuration.</param>
        /// <param name="createNewContactRequestObject">New contact request object.</param>
        /// <returns>CreateContactResponse object</returns>
        public CreateContactResponse AddZohoContacts(IZohoConfiguration zohoConfiguration,
            CreateNewContactRequestObject createNewContactRequestObject)
        {
            try
            {
                // The request object is passed through as given; no checks are made on it here.
                string responseString = new ZohoContactService(zohoConfiguration).CreateZohoContact(createNewContactRequestObject);
                return JsonConvert.DeserializeObject<CreateContactResponse>(responseString);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while adding zoho contacts. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
