using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// TimeSplitter works in the process's current folder, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TimeSplitterTests
{
    // Runs the program's own Main in a new temp folder holding the given files, and returns that folder.
    static string Run(params (string name, string text)[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        foreach (var (name, text) in files)
            File.WriteAllText(Path.Combine(dir, name), text);
        string before = Environment.CurrentDirectory;
        try
        {
            Environment.CurrentDirectory = dir;
            Assembly.Load("TimeSplitter").EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Environment.CurrentDirectory = before;
        }
        return dir;
    }

    static string Records(int from, int to) =>
        string.Concat(Enumerable.Range(from, to - from + 1).Select(t => t + "\tv" + t + "\n"));

    [Fact]
    public void SplitsEachSectionInclusiveAndNumbersItsRowsFromZero()
    {
        string dir = Run(("toSplit.dat", Records(0, 14)), ("parts.dat", "2\t4\tfirst\n7\t10\tsecond\n"));

        string splitted = Path.Combine(dir, "splitted");
        Assert.Equal(new[] { "first.dat", "second.dat" },
            Directory.GetFiles(splitted).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal(new[] { "0\t2\tv2", "1\t3\tv3", "2\t4\tv4" },
            File.ReadAllLines(Path.Combine(splitted, "first.dat")));
        Assert.Equal(new[] { "0\t7\tv7", "1\t8\tv8", "2\t9\tv9", "3\t10\tv10" },
            File.ReadAllLines(Path.Combine(splitted, "second.dat")));

        // No record falls on the second section's start: its records still go to its own file.
        splitted = Path.Combine(Run(("toSplit.dat", "0\tv0\n2\tv2\n4\tv4\n6\tv6\n8\tv8\n10\tv10\n"),
            ("parts.dat", "2\t4\tfirst\n5\t8\tsecond\n")), "splitted");
        Assert.Equal(new[] { "0\t2\tv2", "1\t4\tv4" }, File.ReadAllLines(Path.Combine(splitted, "first.dat")));
        Assert.Equal(new[] { "0\t6\tv6", "1\t8\tv8" }, File.ReadAllLines(Path.Combine(splitted, "second.dat")));
    }

    [Fact]
    public void WithoutPartsCreatesAnEmptyOutputFolder()
    {
        string dir = Run(("toSplit.dat", Records(0, 14)));

        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(dir, "splitted")));
    }
}
