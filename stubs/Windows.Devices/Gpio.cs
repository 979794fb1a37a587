// Stand-in for the GPIO controller device, which WinRT reaches on Windows only.
// Its state is files in the working folder: the controller is there when a "gpio" folder is, and
// the level of pin N is the file gpio/N, holding High or Low (Low while the file is missing).
namespace Windows.Devices.Gpio
{
    public enum GpioPinValue { Low, High }

    public enum GpioPinDriveMode { Input, Output }

    public class GpioController
    {
        private const string Folder = "gpio";

        public static GpioController GetDefault()
        {
            return Directory.Exists(Folder) ? new GpioController() : null;
        }

        public GpioPin OpenPin(int pinNumber)
        {
            return new GpioPin(Path.Combine(Folder, pinNumber.ToString()));
        }
    }

    public class GpioPin : IDisposable
    {
        private readonly string path;

        internal GpioPin(string path)
        {
            this.path = path;
        }

        public GpioPinValue Read()
        {
            return File.Exists(path) ? Enum.Parse<GpioPinValue>(File.ReadAllText(path).Trim()) : GpioPinValue.Low;
        }

        public void Write(GpioPinValue value)
        {
            File.WriteAllText(path, value.ToString());
        }

        // The drive mode leaves the pin's file as it is.
        public void SetDriveMode(GpioPinDriveMode driveMode)
        {
        }

        public void Dispose()
        {
        }
    }
}
