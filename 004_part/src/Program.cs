/*
 * Toggles one GPIO output between low and high once a second through the WinRT GPIO API until
 * Ctrl+C is pressed. A fixed table turns the pin name into the controller's pin number. The Ctrl+C
 * handler sets a shared stop flag that the toggle loop polls. On exit the pin is switched back to
 * input.
 */
using Windows.Devices.Gpio;

System.Collections.Generic.Dictionary<string, int> 腳位映射表 = new()
{
    { "GPP_A12", 0 }, { "GPP_E0", 1 }, { "GPP_D0", 2 }, { "GPP_D1", 3 }, { "GPP_D2", 4 }, { "GPP_D3", 5 },
    { "GPP_F12", 6 }, { "GPP_F13", 7 }, { "GPP_F14", 8 }, { "GPP_F15", 9 }, { "GPP_F16", 10 },
    { "GPP_H10", 11 }, { "GPP_H11", 12 }, { "GPP_D17", 13 }, { "GPP_D18", 14 }, { "GPP_F1", 15 }, { "GPP_F2", 16 }
};

const string 目標腳位名稱 = "GPP_F12";
// The indexer throws KeyNotFoundException for a name missing from the table; "GPP_F12" gives 6.
int 目標腳位編號 = 腳位映射表[目標腳位名稱];

bool stopRequested = false;
    Console.CancelKeyPress += (_, e) =>
    {
        // 攔截預設 Ctrl+C 行為，改走安全清理流程。
        e.Cancel = true;
        stopRequested = true;
        Console.WriteLine("Ctrl+C detected, exiting...");
    };

Console.WriteLine($"GPIO output toggling started. Pin: {目標腳位名稱}, Mapping Number: {目標腳位編號}, interval: 1000ms, mode:hardware.");
// WinRT GPIO API 要先從 GpioController 開腳位再操作。
启动硬件GPIO开关(目標腳位編號, 目標腳位名稱);

void 启动硬件GPIO开关(int 目標腳位編號, string 目標腳位名稱)
{
    var controller = GpioController.GetDefault();
    if (controller is null)
    {
        Console.WriteLine("WinRT GPIO controller is unavailable. Check BIOS pin mux and driver/capability settings.");
        return;
    }

    // The using declaration disposes the pin when the method returns, after the final switch back
    // to input.
    using var pin = controller.OpenPin(目標腳位編號);
    // 強制 OutputMode：避免 pin 維持在 high-z（Input）而看不到實際切換。
    pin.SetDriveMode(GpioPinDriveMode.Output);
    pin.Write(GpioPinValue.Low);
    var currentValue = GpioPinValue.Low;

    // 主迴圈：每秒翻轉一次輸出值，直到收到停止訊號。
    while (!stopRequested)
    {
        currentValue = currentValue == GpioPinValue.Low
            ? GpioPinValue.High
            : GpioPinValue.Low;
        pin.Write(currentValue);

        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {目標腳位名稱} (Mapping Number:{目標腳位編號}) -> {currentValue}");

        // Skips the one-second wait when Ctrl+C arrived during this pass, so the loop ends without
        // a further delay.
        if (!stopRequested)
        {
            System.Threading.Thread.Sleep(1000);
        }
    }

    // 停止時釋放腳位為高阻態，避免外部驅動衝突。
    pin.SetDriveMode(GpioPinDriveMode.Input);
}
