/*
 * Carries an IZohoConfiguration as event data; the property is get-only, so it keeps the value the
 * constructor was given.
 */
using BusinessEntity.Interface;
using System;

namespace BusinessEntity.Zoho
{
    public class ZohoConfigurationEventArgs : EventArgs
    {
        public IZohoConfiguration ZohoConfiguration { get; }

        public ZohoConfigurationEventArgs(IZohoConfiguration zohoConfiguration)
        {
            ZohoConfiguration = zohoConfiguration;
        }
    }
}
