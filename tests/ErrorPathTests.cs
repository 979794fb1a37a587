using Xunit;

// The checks the programs make of the hardware they find.
public class ErrorPathTests
{
    [Theory]
    [InlineData("001_part", null, "WinRT GPIO controller is unavailable.")]
    [InlineData("003_part", null, "No I2C device found.")]
    [InlineData("003_part", "i2c/bus1", "The I2C device could not be opened.")]
    public void MissingHardwareIsReported(string program, string folder, string message)
    {
        using var run = new ProgramRun();
        // A null folder leaves the working folder empty, while "i2c/bus1" makes a bus with no 0x50
        // file, so opening the device there yields null.
        if (folder != null) Directory.CreateDirectory(Path.Combine(run.Folder, folder));
        run.Start(program);
        run.WaitFor(message);
    }

    [Fact]
    public void UartWithoutPortReportsTheErrorAndStillWaitsForCtrlC()
    {
        using var run = new ProgramRun();
        run.Start("002_part");
        run.WaitFor("Error: ");
        run.WaitFor("Press Ctrl+C to exit...");
        Assert.False(run.Process.HasExited);
        Assert.True(run.Interrupt());
    }
}
