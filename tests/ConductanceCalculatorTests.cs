/*
 * Runs the ConductanceCalculator executable as a child process in an empty temp folder, directly
 * on Windows and under mono elsewhere. The test then checks the single data file the program
 * leaves there and the table it prints to the console. Both are parsed by Rows with the current
 * culture, and both must list 10 to 299 K. Each console value must equal 1000 times its file
 * value, and the first and last file values must match Expected.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ConductanceCalculatorTests
{
    // The molecular conductance of the 0.06 m tube of 0.00275 m for hydrogen atoms, times the
    // mixed-flow factor at the mean of 42 Pa and 0.001 Pa, worked out here apart from the program.
    static double Expected(double temperature)
    {
        double l = 0.06, d = 0.00275, m = 1.66054e-27, k = 1.38065e-23;
        // Mean pressure times diameter: 0.5 × 42.001 × 0.00275 ≈ 0.05775.
        double x = 0.5 * (42 + 0.001) * d;
        return d * d * d / (3 * l) * Math.Sqrt(Math.PI * k * temperature / (2 * m))
            * (1 + 201 * x + 2647 * x * x) / (1 + 236 * x);
    }

    /// <summary>
    /// Splitting on both '\r' and '\n' with empty entries removed lets CRLF and LF output parse
    /// alike, and a trailing newline adds no row.
    /// </summary>
    static double[][] Rows(string text) =>
        text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(row => row.Split('\t').Select(v => double.Parse(v, CultureInfo.CurrentCulture)).ToArray())
            .ToArray();

    [Fact]
    public void TabulatesTheConductanceFrom10To299KelvinIntoTheFileAndTheConsole()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string exe = Assembly.Load("ConductanceCalculator").Location;
        bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        var start = new ProcessStartInfo(windows ? exe : "mono", windows ? "" : "\"" + exe + "\"")
        {
            WorkingDirectory = dir,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        string console;
        using (var process = Process.Start(start))
        {
            // Closing input first means any read the program makes gets end of stream instead of
            // blocking the test.
            process.StandardInput.Close();
            console = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
        }

        Assert.Equal(new[] { "conductance-mixed142.dat" }, Directory.GetFiles(dir).Select(Path.GetFileName));
        double[][] file = Rows(File.ReadAllText(Path.Combine(dir, "conductance-mixed142.dat")));
        double[][] shown = Rows(console);
        // Range(10, 290) yields 10 to 299, so index 289 holds 299 K.
        Assert.Equal(Enumerable.Range(10, 290).Select(t => (double)t), file.Select(row => row[0]));
        Assert.Equal(file.Select(row => row[0]), shown.Select(row => row[0]));
        for (int i = 0; i < file.Length; i++)
            Assert.Equal(1, shown[i][1] / (1000 * file[i][1]), 12);
        Assert.Equal(1, file[0][1] / Expected(10), 9);
        Assert.Equal(1, file[289][1] / Expected(299), 9);
    }
}
