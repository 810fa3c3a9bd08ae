/*
 * Splits a tab-separated data file into several output files, one for each time range listed in a
 * parts file. Each parts line gives a start time, an end time and a name, and these are read into
 * Range objects in file order. Main then reads the data file once and compares the integer in each
 * line's first column against the current range only. Lines from its start through its end time
 * are copied with a running index prepended, and reaching the end time moves to the next range, so
 * ranges must be listed in the order their times occur in the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TimeSplitter
{
    class Program
    {
        static string inputFileName = "toSplit.dat";
        static string partsFileName = "parts.dat";

        static string outputSuffix = ".dat";
        static string outputDirectory = "splitted/";

        /// <summary>
        /// Both constructors build the path from the name, outputDirectory and outputSuffix, so a
        /// name "A" becomes "splitted/A.dat".
        /// </summary>
        private class Range
        {
            public int from;
            public int to;
            public string filename;

            public Range(int _from, int _to, string _filename)
            {
                from = _from;
                to = _to;
                filename = outputDirectory + _filename + outputSuffix;
            }
            /// <summary>
            /// Expects at least three tab-separated fields; Convert.ToInt32 throws on a non-numeric
            /// start or end.
            /// </summary>
            public Range(string line)
            {
                string[] words = line.Split('\t');
                from = Convert.ToInt32(words[0]);
                to = Convert.ToInt32(words[1]);
                filename = outputDirectory + words[2] + outputSuffix;
            }
        }

        static List<Range> ranges;
        
        static void Main(string[] args)
        {
            if (!Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }

            if (File.Exists(inputFileName) && File.Exists(partsFileName))
            {
                ranges = new List<Range>();
                StreamReader file = new StreamReader(partsFileName);
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    ranges.Add(new Range(line));
                }
                file.Close();
                file.Dispose();

                int i = 0;
                // With an empty parts file there is nothing to split, and the data file is never
                // opened.
                if (i < ranges.Count)
                {
                    StreamReader inputFileReader = new StreamReader(inputFileName);
                    Range actualRange = ranges.ElementAt(i);
                    // Opened before any line matches, so the first range's file is created even if
                    // its start time never appears.
                    StreamWriter outputFileWriter = new StreamWriter(actualRange.filename);
                    int counter = 0;
                    try
                    {
                        while ((line = inputFileReader.ReadLine()) != null)
                        {
                            string[] words = line.Split('\t');
                            int time = Convert.ToInt32(words[0]);
                            // Reopening at the start time truncates the file, so a repeated start
                            // time restarts that range from index 0.
                            if (time == actualRange.from)
                            {
                                outputFileWriter.Close();
                                outputFileWriter.Dispose();
                                outputFileWriter = new StreamWriter(actualRange.filename);
                                counter = 0;
                                line = counter + "\t" + line;
                                outputFileWriter.WriteLine(line);
                                counter++;
                            }
                            else if (time > actualRange.from && time < actualRange.to)
                            {
                                line = counter + "\t" + line;
                                outputFileWriter.WriteLine(line);
                                counter++;
                            }
                            else if (time == actualRange.to)
                            {
                                // Only an exact end-time match advances. The end line goes to the
                                // current range only, so a next range starting at the same time
                                // misses it. Example: range 10 to 20 over times 5, 10, 15, 20
                                // skips 5 and writes indices 0, 1, 2.
                                line = counter + "\t" + line;
                                outputFileWriter.WriteLine(line);
                                counter++;

                                i++;
                                if (i < ranges.Count)
                                {
                                    actualRange = ranges.ElementAt(i);
                                    outputFileWriter.Close();
                                    outputFileWriter.Dispose();
                                    outputFileWriter = new StreamWriter(actualRange.filename);
                                    counter = 0;
                                }
                                else
                                {
                                    outputFileWriter.Close();
                                    outputFileWriter.Dispose();
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs even if parsing throws.
                        outputFileWriter.Close();
                        inputFileReader.Close();
                    }
                }
            }
        }
    }
}
