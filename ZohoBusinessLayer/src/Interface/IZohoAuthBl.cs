/*
 * Declares the two authentication calls, each driven only by an IZohoConfiguration and returning a
 * Zoho response object.
 */
using BusinessEntity.Interface;
using ZohoResponseEntity;

namespace ZohoBusinessLayer.Interface
{
    public interface IZohoAuthBl
    {
        AuthCodeRootObject GetZohoAuthorizationCode(IZohoConfiguration zohoConfiguration);
        AccessTokenRootObject GetAccessTokenFromRefreshToken(IZohoConfiguration zohoConfiguration);
    }
}
