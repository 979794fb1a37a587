using System;
using System.Collections.Generic;
using System.Threading;
using Windows.Devices.Gpio;

class Program
{
    static void Main(string[] args)
    {
        // Pin name (intuitive key) -> WinRT GPIO mapping number.
        // Replace mapping numbers with values validated on the target device.
        var pinMapping = new Dictionary<string, int>
        {
            { "GPP_A12", 0 },
            { "GPP_E0", 1 },
            { "GPP_D0", 2 },
            { "GPP_D1", 3 },
            { "GPP_D2", 4 },
            { "GPP_D3", 5 },
            { "GPP_F12", 6 },
            { "GPP_F13", 7 },
            { "GPP_F14", 8 },
            { "GPP_F15", 9 },
            { "GPP_F16", 10 },
            { "GPP_H10", 11 },
            { "GPP_H11", 12 },
            { "GPP_D17", 13 },
            { "GPP_D18", 14 },
            { "GPP_F1", 15 },
            { "GPP_F2", 16 },
        };

        // Choose the key name to monitor here.
        // Use values up to "GPP_H11" for internal pull-up testing.
        // Use "GPP_D17", "GPP_D18", "GPP_F1", or "GPP_F2" for external pull-up testing.
        string targetPinName = "GPP_F12";

        if (!pinMapping.TryGetValue(targetPinName, out int pin))
        {
            Console.WriteLine($"Unknown Pin name: {targetPinName}. Check the mapping table.");
            Console.WriteLine("Press Enter to exit.");
            Console.ReadLine();
            return;
        }

        // Polling interval for status output in milliseconds.
        int intervalMs = 1000;
        // Set by the Ctrl+C handler, which runs on a different thread than this loop.
        bool stopRequested = false;

        Console.CancelKeyPress += (_, e) =>
        {
            // Cancelling the default termination lets the loop finish, so the using block still
            // disposes the pin instead of the process being killed.
            e.Cancel = true;
            stopRequested = true;
            Console.WriteLine("Ctrl+C detected, exiting...");
        };

        Console.WriteLine($"GPIO input monitor started. Pin: {targetPinName}, Mapping Number: {pin}, interval: {intervalMs}ms, mode: hardware.");

        // Null when no default GPIO controller is exposed.
        GpioController controller = GpioController.GetDefault();

        if (controller == null)
        {
            Console.WriteLine("WinRT GPIO controller is unavailable. Check BIOS pin mux and driver/capability settings.");
            Console.WriteLine("Press Enter to exit.");
            Console.ReadLine();
            return;
        }

        using (GpioPin gpio = controller.OpenPin(pin))
        {
            gpio.SetDriveMode(GpioPinDriveMode.Input);

            Console.WriteLine("Monitoring pin level. Press Ctrl+C to exit.");

            while (!stopRequested)
            {
                GpioPinValue value = gpio.Read();
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {targetPinName} (Mapping Number:{pin}) -> {value}");

                // A Ctrl+C that arrived during the read skips the sleep, but a sleep already under
                // way still runs out, so exit can lag by one interval.
                if (!stopRequested)
                {
                    Thread.Sleep(intervalMs);
                }
            }
        }
    }
}
