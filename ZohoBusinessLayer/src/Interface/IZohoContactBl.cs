/*
 * Declares contact operations: reading contacts as BusinessEntity ledgers, and adding contacts
 * from a request object, which returns the Zoho create-contact response.
 */
using System.Collections.Generic;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using ZohoResponseEntity;
using Ledger = BusinessEntity.Ledger;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoContactBl
    {
        List<Ledger> GetZohoContacts(IZohoConfiguration zohoConfiguration);
        CreateContactResponse AddZohoContacts(IZohoConfiguration zohoConfiguration, CreateNewContactRequestObject createNewContactRequestObject);
    }
}
