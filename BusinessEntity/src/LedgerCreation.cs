/*
 * Editable row for a ledger to be created, covering its parent group, five address lines, pin
 * code, state and country, GST details, opening balances and a status with comments. Each setter
 * stores the value and raises PropertyChanged under the property's name, so bound views update; no
 * setter checks for an unchanged value. HSNCode is the one setter that can reject input. Rows sort
 * by Name only.
 */
using System;
using System.ComponentModel;

namespace BusinessEntity
{
    /// <summary>
    /// Implements both change notification and ordering, so a list of these rows can be bound to a
    /// view and sorted.
    /// </summary>
    public class LedgerCreation : INotifyPropertyChanged, IComparable<LedgerCreation>
    {
        private string _name;
        private string _parent;
        private string _address1;
        private string _address2;
        private string _address3;
        private string _address4;
        private string _address5;
        private string _pincode;
        /// <summary>
        /// _gstRegistrationType, _gstType and _gstNatureOfTransaction are separate strings; nothing
        /// here ties one to another.
        /// </summary>
        private string _gstRegistrationType;
        /// <summary>
        /// _isGstApplicable and _inventoryAffected are strings, not bools, so any text is accepted.
        /// </summary>
        private string _isGstApplicable;
        private string _inventoryAffected;
        private decimal _gstRate;
        private string _hsnCode;
        private string _state;
        private string _country;
        private string _partyGSTIN;
        private string _emailAddress;
        private string _status;
        private string _statusComments;
        private string _gstType;
        /// <summary>
        /// Credit and debit opening balances are kept apart; nothing here stops both being non-zero
        /// or derives one from the other.
        /// </summary>
        private decimal _creditOpeningBalance;
        private decimal _debitOpeningBalance;
        private string _gstNatureOfTransaction;

        /// <summary>
        /// Name is the sort key used by CompareTo; changing it on a row already in a sorted list
        /// does not reorder that list by itself.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        public string Address1
        {
            get
            {
                return _address1;
            }
            set
            {
                _address1 = value;
                RaisePropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get
            {
                return _address2;
            }
            set
            {
                _address2 = value;
                RaisePropertyChanged("Address2");
            }
        }

        public string Address3
        {
            get
            {
                return _address3;
            }
            set
            {
                _address3 = value;
                RaisePropertyChanged("Address3");
            }
        }

        public string Address4
        {
            get
            {
                return _address4;
            }
            set
            {
                _address4 = value;
                RaisePropertyChanged("Address4");
            }
        }

        public string Address5
        {
            get
            {
                return _address5;
            }
            set
            {
                _address5 = value;
                RaisePropertyChanged("Address5");
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive and no format check applies.
        /// </summary>
        public string PinCode
        {
            get
            {
                return _pincode;
            }
            set
            {
                _pincode = value;
                RaisePropertyChanged("PinCode");
            }
        }

        /// <summary>
        /// Spelled GSTRegistrationType here while Ledger uses GSTRegisterationType; code copying
        /// between the two must use each class's own spelling.
        /// </summary>
        public string GSTRegistrationType
        {
            get
            {
                return _gstRegistrationType;
            }
            set
            {
                _gstRegistrationType = value;
                RaisePropertyChanged("GSTRegistrationType");
            }
        }

        public string IsGstApplicable
        {
            get
            {
                return _isGstApplicable;
            }
            set
            {
                _isGstApplicable = value;
                RaisePropertyChanged("IsGstApplicable");
            }
        }

        public string PartyGSTIN
        {
            get
            {
                return _partyGSTIN;
            }
            set
            {
                _partyGSTIN = value;
                RaisePropertyChanged("PartyGSTIN");
            }
        }

        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }
            set
            {
                _emailAddress = value;
                RaisePropertyChanged("EmailAddress");
            }
        }

        public string InventoryAffected
        {
            get
            {
                return _inventoryAffected;
            }
            set
            {
                _inventoryAffected = value;
                RaisePropertyChanged("InventoryAffected");
            }
        }

        public decimal GstRate
        {
            get
            {
                return _gstRate;
            }
            set
            {
                _gstRate = value;
                RaisePropertyChanged("GstRate");
            }
        }

        /// <summary>
        /// Decimal, so it holds exact money values; negative values are not rejected.
        /// </summary>
        public decimal CreditOpeningBalance
        {
            get
            {
                return _creditOpeningBalance;
            }
            set
            {
                _creditOpeningBalance = value;
                RaisePropertyChanged("CreditOpeningBalance");
            }
        }

        public decimal DebitOpeningBalance
        {
            get
            {
                return _debitOpeningBalance;
            }
            set
            {
                _debitOpeningBalance = value;
                RaisePropertyChanged("DebitOpeningBalance");
            }
        }

        public string HSNCode
        {
            get
            {
                return _hsnCode;
            }
            set
            {
                // Null, empty and whitespace-only values skip the length check and are stored, so
                // "   " is kept as is and clears any earlier code.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // Any other value must be exactly 8 characters: a 6-character 847130 is
                    // dropped silently, leaving the old code in place with no notification, while
                    // 12345abc is accepted because only length is checked. Read HSNCode back to
                    // learn whether a value was taken.
                    if (value.Length != 8)
                    {
                        return;
                    }
                }
                // Reached only for blank input or an 8-character value, so only then does
                // notification fire.
                _hsnCode = value;
                RaisePropertyChanged("HSNCode");
            }
        }

        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }

        public string Country
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
                RaisePropertyChanged("Country");
            }
        }

        public string GstNatureOfTransaction
        {
            get
            {
                return _gstNatureOfTransaction;
            }
            set
            {
                _gstNatureOfTransaction = value;
                RaisePropertyChanged("GstNatureOfTransaction");
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        public string StatusComments
        {
            get
            {
                return _statusComments;
            }
            set
            {
                _statusComments = value;
                RaisePropertyChanged("StatusComments");
            }
        }

        public string GstType
        {
            get
            {
                return _gstType;
            }
            set
            {
                _gstType = value;
                RaisePropertyChanged("GstType");
            }
        }

        /// <summary>
        /// Stays null until a listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so other code can raise a notification for any name, including ones that match
        /// no property; with no subscribers it does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sorts by Name alone with culture-sensitive comparison, so two rows with the same name
        /// but different parents compare equal; a null Name on this row throws, and a null other
        /// throws when its Name is read.
        /// </summary>
        public int CompareTo(LedgerCreation other)
        {
            return this.Name.CompareTo(other.Name);
        }
    }
}
