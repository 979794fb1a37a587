using System.Diagnostics;
using System.Runtime.InteropServices;

// Runs one of the programs as its users do: `dotnet <name>.dll` in a fresh working folder that
// holds the stand-in state, with no standard input, its output read line by line.
public sealed class ProgramRun : IDisposable
{
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    private readonly List<string> output = new();
    private int passed;

    public string Folder { get; } = Directory.CreateTempSubdirectory().FullName;

    public Process Process { get; private set; }

    public string[] Output
    {
        get { lock (output) return output.ToArray(); }
    }

    [DllImport("libc")]
    private static extern int kill(int pid, int sig);

    // Writes a file of the stand-in state, with the folders it is in.
    public string Put(string path, byte[] content)
    {
        string file = Path.Combine(Folder, path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, content);
        return file;
    }

    public void Start(string name)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, name + ".dll"))
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        Process = Process.Start(start);
        Process.StandardInput.Close();
        Process.OutputDataReceived += (_, e) =>
        {
            lock (output)
            {
                if (e.Data != null) output.Add(e.Data);
                Monitor.PulseAll(output);
            }
        };
        Process.BeginOutputReadLine();
    }

    // The next line, after those already passed, that holds the text.
    public string WaitFor(string text)
    {
        lock (output)
        {
            while (true)
            {
                for (; passed < output.Count; passed++)
                {
                    if (output[passed].Contains(text)) return output[passed++];
                }
                if (!Monitor.Wait(output, Wait)) throw new TimeoutException($"No line with '{text}' in:\n{string.Join("\n", output)}");
            }
        }
    }

    // Ctrl+C, then whether the program ended; its output is then all read.
    public bool Interrupt()
    {
        kill(Process.Id, 2);
        if (!Process.WaitForExit(Wait)) return false;
        Process.WaitForExit();
        return true;
    }

    public void Dispose()
    {
        if (!Process.HasExited) Process.Kill();
        Process.WaitForExit();
        Directory.Delete(Folder, true);
    }
}
