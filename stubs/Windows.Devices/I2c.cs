// Stand-in for the I2C buses and the EEPROM on them, which WinRT reaches on Windows only.
// The buses are the subfolders of the "i2c" folder in the working folder; the device at an address
// is the bus's file named by it (0x50), and it answers as an EEPROM over that file's bytes.
namespace Windows.Devices.I2c
{
    public class I2cConnectionSettings
    {
        public I2cConnectionSettings(int slaveAddress)
        {
            SlaveAddress = slaveAddress;
        }

        public int SlaveAddress { get; }
    }

    public class I2cDevice : IDisposable
    {
        private readonly string path;

        private I2cDevice(string path)
        {
            this.path = path;
        }

        public static string GetDeviceSelector()
        {
            return "i2c";
        }

        // Null when nothing answers at the address, as on the device.
        public static Task<I2cDevice> FromIdAsync(string deviceId, I2cConnectionSettings settings)
        {
            string file = Path.Combine(deviceId, $"0x{settings.SlaveAddress:X2}");
            return Task.FromResult(File.Exists(file) ? new I2cDevice(file) : null);
        }

        // The byte written is the EEPROM address; the read starts there, each byte moves it on,
        // and it rolls over at the end.
        public void WriteRead(byte[] writeBuffer, byte[] readBuffer)
        {
            byte[] memory = File.ReadAllBytes(path);
            int address = writeBuffer[0];
            for (int i = 0; i < readBuffer.Length; i++)
            {
                address %= memory.Length;
                readBuffer[i] = memory[address++];
            }
        }

        public void Dispose()
        {
        }
    }
}
