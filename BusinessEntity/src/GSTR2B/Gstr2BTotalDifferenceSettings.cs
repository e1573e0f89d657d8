using System;

namespace BusinessEntity.GSTR2B
{
    /// <summary>
    /// A threshold rule for total differences: the criteria name and its value.
    /// </summary>
    public class Gstr2BTotalDifferenceSettings
    {
        public string ThresholdCriteria { get; set; }
        public double ThresholdValue { get; set; }
    }
    /// <summary>
    /// Carries one threshold setting through an event.
    /// </summary>
    public class Gstr2BTotalDifferenceSettingsEventArgs : EventArgs
    {
        public Gstr2BTotalDifferenceSettings Gstr2BTotalDifferenceSettings { get; set; }
        public Gstr2BTotalDifferenceSettingsEventArgs(Gstr2BTotalDifferenceSettings gstr2BTotalDifferenceSettings)
        {
            Gstr2BTotalDifferenceSettings = gstr2BTotalDifferenceSettings;
        }
    }
}
