/*
 * Opens the first I2C controller found, addresses the device at 0x50, and prints 32-byte blocks as
 * hex once per second until Ctrl+C. Each pass reads from a one-byte offset that then moves forward
 * by the block size.
 */
using System;
using System.Threading.Tasks;

using Windows.Devices.Enumeration;


using Windows.Devices.I2c;

class Program
{
    static async Task Main(string[] args)
    {
        bool stopRequested = false;

        Console.CancelKeyPress += (sender, e) =>
        {
            // Cancelling the event keeps the process alive, so the loop exits normally and the
            // using block disposes the device.
            e.Cancel = true;
            stopRequested = true;
        };

        var devices = await DeviceInformation.FindAllAsync(I2cDevice.GetDeviceSelector());
        if (devices.Count == 0)
        {
            Console.WriteLine("No I2C device found.");
            return;
        }
        using (var i2cDevice = await I2cDevice.FromIdAsync(devices[0].Id, new I2cConnectionSettings(0x50)))
        {
            if (i2cDevice == null)
            {
                Console.WriteLine("The I2C device could not be opened.");
                return;
            }

            // The offset is a byte, so it wraps: after the read at 224, 224 + 32 becomes 0, and
            // reads cycle over offsets 0 to 255.
            byte eepromAddress = 0;

            while (!stopRequested)
            {
                var readBuffer = new byte[32];
                // Sends the one-byte offset, then reads 32 bytes starting there in a single
                // combined transfer.
                i2cDevice.WriteRead(new byte[] { eepromAddress }, readBuffer);
                Console.WriteLine("Read data: " + BitConverter.ToString(readBuffer));

                await Task.Delay(1000);

                // Aquí es donde se incrementa la dirección EEPROM para continuar con la próxima iteración
                eepromAddress += (byte)readBuffer.Length;
            }
        }
    }
}
