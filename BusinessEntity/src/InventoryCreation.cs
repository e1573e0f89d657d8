/*
 * Editable row for a stock item to be created, holding name, group, unit, GST settings, HSNCode,
 * alias, MRP rate and a status with comments. Every setter stores the value and then raises
 * PropertyChanged with the property's name, so bound views refresh. Setters do not compare old and
 * new values, so assigning the same value still notifies. Rows sort by Name, then by Unit.
 */
using System;
using System.ComponentModel;

namespace BusinessEntity
{
    public class InventoryCreation : INotifyPropertyChanged, IComparable<InventoryCreation>
    {
        private string _name;
        private string _stockGroup;
        private string _unit;
        private string _isGstApplicable;
        private string _supplyType;
        /// <summary>
        /// _gstRate is the only decimal field; GST applicability and MRP rate are strings, so no
        /// numeric check happens on them.
        /// </summary>
        private decimal _gstRate;
        private string _hsnCode;
        private string _status;
        private string _statusComments;
        private string _alias;
        private string _mrpRate;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // The string passed must match the property name exactly, or listeners will not
                // connect the change to the right property.
                RaisePropertyChanged("Name");
            }
        }

        public string StockGroup
        {
            get
            {
                return _stockGroup;
            }
            set
            {
                _stockGroup = value;
                RaisePropertyChanged("StockGroup");
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                RaisePropertyChanged("Unit");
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

        public string SupplyType
        {
            get
            {
                return _supplyType;
            }
            set
            {
                _supplyType = value;
                RaisePropertyChanged("SupplyType");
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

        public string HSNCode
        {
            get
            {
                return _hsnCode;
            }
            set
            {
                _hsnCode = value;
                // The notification uses HSNCode, the property's own capitalisation, which is what
                // listeners match on.
                RaisePropertyChanged("HSNCode");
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

        public string Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
                RaisePropertyChanged("Alias");
            }
        }

        public string MrpRate
        {
            get
            {
                return _mrpRate;
            }
            set
            {
                _mrpRate = value;
                RaisePropertyChanged("MrpRate");
            }
        }

        /// <summary>
        /// Null until a listener subscribes; RaisePropertyChanged checks for that before invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can raise a notification for any name; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Compares Name first with culture-sensitive ordering, and only on a tie lets Unit decide.
        /// For example, two items both named Bolt with units Box and Nos order Box first. A null
        /// Name, or a null Unit when names tie, throws NullReferenceException.
        /// </summary>
        public int CompareTo(InventoryCreation other)
        {
            int val = Name.CompareTo(other.Name);
            if (val == 0)
            {
                val = Unit.CompareTo(other.Unit);
            }
            return val;
        }
    }
}
