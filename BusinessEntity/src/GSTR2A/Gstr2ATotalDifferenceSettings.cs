/*
 * Holds a threshold criterion and a double threshold value, and wraps them in an EventArgs
 * subclass for event handlers.
 */
using System;

namespace BusinessEntity.GSTR2A
{
    public class Gstr2ATotalDifferenceSettings
    {
        public string ThresholdCriteria { get; set; }
        public double ThresholdValue { get; set; }
    }
    public class Gstr2ATotalDifferenceSettingsEventArgs : EventArgs
    {
        public Gstr2ATotalDifferenceSettings Gstr2ATotalDifferenceSettings { get; set; }
        /// <summary>
        /// The given reference is stored unchanged, so a null argument leaves the property null.
        /// </summary>
        public Gstr2ATotalDifferenceSettingsEventArgs(Gstr2ATotalDifferenceSettings gstr2ATotalDifferenceSettings)
        {
            Gstr2ATotalDifferenceSettings = gstr2ATotalDifferenceSettings;
        }
    }
}
