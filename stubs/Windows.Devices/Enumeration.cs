// Stand-in for WinRT's device enumeration, which is on Windows only.
// A selector names a folder of the working folder; its devices are that folder's subfolders,
// whose paths are their Ids.
namespace Windows.Devices.Enumeration
{
    public class DeviceInformation
    {
        public string Id { get; private set; }

        public static Task<IReadOnlyList<DeviceInformation>> FindAllAsync(string deviceSelector)
        {
            IReadOnlyList<DeviceInformation> devices = Directory.Exists(deviceSelector)
                ? Directory.GetDirectories(deviceSelector).Order(StringComparer.Ordinal).Select(id => new DeviceInformation { Id = id }).ToList()
                : new List<DeviceInformation>();
            return Task.FromResult(devices);
        }
    }
}
