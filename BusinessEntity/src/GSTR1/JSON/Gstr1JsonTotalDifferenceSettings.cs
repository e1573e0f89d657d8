/*
 * Holds a threshold criterion and a double threshold value, and wraps them in an EventArgs
 * subclass for event handlers.
 */
using System;

namespace BusinessEntity.GSTR1.JSON
{
    public class Gstr1JsonTotalDifferenceSettingsEventArgs : EventArgs
    {
        public Gstr1JsonTotalDifferenceSettings Gstr1JsonTotalDifferenceSettings { get; set; }
        /// <summary>
        /// The given reference is stored unchanged, so a null argument leaves the property null.
        /// </summary>
        public Gstr1JsonTotalDifferenceSettingsEventArgs(Gstr1JsonTotalDifferenceSettings gstr1JsonTotalDifferenceSettings)
        {
            Gstr1JsonTotalDifferenceSettings = gstr1JsonTotalDifferenceSettings;
        }
    }
    public class Gstr1JsonTotalDifferenceSettings
    {
        public string ThresholdCriteria { get; set; }
        public double ThresholdValue { get; set; }
    }
}
