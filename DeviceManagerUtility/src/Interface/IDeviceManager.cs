/*
 * Declares a single method returning a device identifier string, which DeviceManager implements.
 */
namespace DeviceManagerUtility.Interface
{
    public interface IDeviceManager
    {
        string GetDeviceId();
    }
}
