using System.Diagnostics;
using System.Text;
using Xunit;

// One test a job of ../shared/JOBS.md, each running the program in its working folder.
public class JobTests
{
    [Fact]
    public void GpioInputFollowsThePinLevelUntilCtrlC()
    {
        using var run = new ProgramRun();
        string pin = run.Put("gpio/6", Encoding.ASCII.GetBytes("High\n"));
        run.Start("001_part");
        run.WaitFor("GPP_F12 (Mapping Number:6) -> High");

        // The new level goes into a separate file that is moved over gpio/6, so the pin's file is
        // replaced in one step and Read never parses an empty or partial file.
        File.Move(run.Put("gpio/6.new", Encoding.ASCII.GetBytes("Low\n")), pin, true);
        run.WaitFor("GPP_F12 (Mapping Number:6) -> Low");

        Assert.True(run.Interrupt());
        run.WaitFor("Ctrl+C detected, exiting...");
    }

    [Fact]
    public void UartGetsItsMessageBackFromTheLoopback()
    {
        using var run = new ProgramRun();
        // socat links a pseudo-terminal as COM1 in the working folder and echoes its input back
        // through cat.
        using var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=COM1 exec:cat") { WorkingDirectory = run.Folder });
        try
        {
            var waited = Stopwatch.StartNew();
            while (!File.Exists(Path.Combine(run.Folder, "COM1")) && waited.Elapsed < ProgramRun.Wait) Thread.Sleep(50);
            run.Start("002_part");
            run.WaitFor("Received: Hello from C# COM1,9600");
            run.WaitFor("Press Ctrl+C to exit...");
            Assert.True(run.Interrupt());
        }
        finally
        {
            socat.Kill();
        }
    }

    [Fact]
    public void EepromReadsGoOnWhereTheLastEndedAndRollOver()
    {
        using var run = new ProgramRun();
        run.Put("i2c/bus1/0x50", Enumerable.Range(0, 40).Select(i => (byte)i).ToArray());
        run.Start("003_part");

        Assert.Equal("Read data: " + Hex(Enumerable.Range(0, 32)), run.WaitFor("Read data: "));
        // The second 32 bytes start at 32 and run to 39; the address then reaches 40, which wraps
        // to 0, giving 0 to 23.
        Assert.Equal("Read data: " + Hex(Enumerable.Range(32, 8).Concat(Enumerable.Range(0, 24))), run.WaitFor("Read data: "));
    }

    [Fact]
    public void GpioOutputTogglesAndLeavesTheLastValueOnThePin()
    {
        using var run = new ProgramRun();
        Directory.CreateDirectory(Path.Combine(run.Folder, "gpio"));
        run.Start("004_part");

        Assert.EndsWith("-> High", run.WaitFor("GPP_F12 (Mapping Number:6) -> "));
        Assert.EndsWith("-> Low", run.WaitFor("GPP_F12 (Mapping Number:6) -> "));
        Assert.EndsWith("-> High", run.WaitFor("GPP_F12 (Mapping Number:6) -> "));

        Assert.True(run.Interrupt());
        string last = run.Output.Last(line => line.Contains("-> "));
        // Write stores the bare value name, so the file's text equals the last printed level.
        Assert.EndsWith("-> " + File.ReadAllText(Path.Combine(run.Folder, "gpio/6")), last);
    }

    [Fact]
    public void SyncObjectsRunUntilEnded()
    {
        using var run = new ProgramRun();
        run.Start("005_part");
        Assert.False(run.Process.WaitForExit(1000));
    }

    private static string Hex(IEnumerable<int> bytes)
    {
        return BitConverter.ToString(bytes.Select(i => (byte)i).ToArray());
    }
}
