/*
 * Opens a serial port at 9600 baud, 8 data bits, no parity and one stop bit, writes one ASCII
 * greeting line, waits half a second, then makes a single read of up to 128 bytes and prints what
 * arrived. Any error from opening, writing or reading is printed instead of thrown. The port is
 * closed in the finally block, and the program then waits for Ctrl+C before it returns.
 */
using System.IO.Ports;

/// <summary>
/// UART Console Application
/// 
/// Uses COM1
/// </summary>
class Program
{
    private const string COM_PORT = "COM1";
    private const int BAUD_RATE = 9600;

    static void Main(string[] args)
    {
        // Handle Ctrl+C gracefully
        var exitEvent = new ManualResetEventSlim(false);
        // Setting Cancel to true stops Ctrl+C from ending the process at once; the handler only
        // signals the event so Main can return normally.
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            exitEvent.Set();
        };

        SerialPort serialPort = null;

        try
        {
            // Initialize serial port
            serialPort = new SerialPort(COM_PORT, BAUD_RATE, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = 1000,
                WriteTimeout = 1000
            };

            serialPort.Open();
            Console.WriteLine($"Serial port opened: {serialPort.PortName}");

            // Send test message
            string message = $"Hello from C# {serialPort.PortName},{serialPort.BaudRate}\r\n";
            byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
            serialPort.Write(data, 0, data.Length);
            Console.WriteLine($"Sent: {message.TrimEnd()}");

            // Give time for data to appear in buffer
            System.Threading.Thread.Sleep(500);

            // Read response (if any)
            Console.WriteLine("Waiting for data...");

            byte[] buffer = new byte[128];
            int bytesRead = 0;
            try
            {
                // Read returns once at least one byte is available, so a longer reply may come
                // back only in part; with no data it throws after the 1000 ms ReadTimeout.
                bytesRead = serialPort.Read(buffer, 0, buffer.Length);
            }
            catch (TimeoutException)
            {
                // No data available, that's OK
                bytesRead = 0;
            }

            if (bytesRead > 0)
            {
                string received = System.Text.Encoding.ASCII.GetString(buffer, 0, bytesRead);
                Console.WriteLine($"Received: {received}");
            }
            else
            {
                Console.WriteLine("No data received");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error: {ex.Message}");
        }
        finally
        {
            // The null and IsOpen checks cover the case where the constructor or Open threw before
            // the port was ever opened.
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
                Console.WriteLine("Serial port closed");
            }
        }

        Console.WriteLine("\nPress Ctrl+C to exit...");
        // This blocks until the CancelKeyPress handler sets the event, so without Ctrl+C the
        // program never exits.
        exitEvent.Wait();
    }
}
