/*
 * Holds a threshold criterion string and a double threshold value. It also wraps them in an
 * EventArgs subclass so an event can pass them to its handlers.
 */
using System;

namespace BusinessEntity.GSTR1
{
    public class Gstr1EInvoiceTotalDifferenceSettings
    {
        public string ThresholdCriteria { get; set; }
        public double ThresholdValue { get; set; }
    }
    public class Gstr1EInvoiceTotalDifferenceSettingsEventArgs : EventArgs
    {
        public Gstr1EInvoiceTotalDifferenceSettings Gstr1EInvoiceTotalDifferenceSettings { get; set; }
        /// <summary>
        /// The constructor stores the given reference unchanged, so a null argument leaves the
        /// property null.
        /// </summary>
        public Gstr1EInvoiceTotalDifferenceSettingsEventArgs(Gstr1EInvoiceTotalDifferenceSettings gstr1EInvoiceTotalDifferenceSettings)
        {
            Gstr1EInvoiceTotalDifferenceSettings = gstr1EInvoiceTotalDifferenceSettings;
        }
    }
}
