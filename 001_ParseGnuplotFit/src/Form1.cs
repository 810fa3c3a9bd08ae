/*
 * Turns a fit log chosen by the user into tab-separated rows appended to a file with the same path
 * plus ".parsed". The first button stores the chosen path; the second reads the log line by line,
 * gathering function text, quoted file names, parameter names, values and errors into growing
 * tab-terminated strings. A block closed by a "correlation" line becomes one row whose columns
 * depend on the two check boxes. A block broken by a "***" line becomes a row marked invalid.
 * Either way the accumulators are cleared for the next block.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ParseGnuplotFit
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Stays null until the first button's dialog returns OK; the parse button does nothing
        /// while it is null or empty.
        /// </summary>
        private string fitLogPath;

        /// <summary>
        /// Line prefixes that drive the parser; matching uses case-sensitive StartsWith, so each
        /// must appear at the very start of a log line.
        /// </summary>
        private string fileSequence = "FIT";
        private string functionSequence = "function used for fitting: ";
        private string resultSequence = "Final set of parameters ";
        private string finalSequence = "correlation";
        private string exitSequence = "***";

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog keeps any previously chosen path.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                this.fitLogPath = openFileDialog1.FileName;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(fitLogPath))
            {
                // The writer opens in append mode, so each parse adds a timestamped "Reopened:"
                // header and new rows below earlier runs.
                string outPath = fitLogPath + ".parsed";
                using System.IO.StreamReader sr = new System.IO.StreamReader(this.fitLogPath);
                using System.IO.StreamWriter sw = new System.IO.StreamWriter(outPath, true);

                sw.WriteLine("Reopened: " + DateTime.Now.ToString());

                // Accumulators for one fit block; each entry ends with a tab, so joining them
                // yields ready-made columns.
                string functionNames = "";
                string fileNames = "";
                string par = "";
                string values = "";
                string errors = "";

                string readString;
                while ((readString = sr.ReadLine()) != null)
                {
                    // at the begin
                    if (readString.StartsWith(functionSequence))
                    {
                        // Keeps only the text after the prefix, so the function expression itself
                        // is stored.
                        readString = readString.Substring(functionSequence.Length, readString.Length - functionSequence.Length);
                        functionNames = functionNames + readString + "\t";
                    }
                    else
                    {
                        if (readString.StartsWith(fileSequence))
                        {
                            // Takes the text between the first pair of single quotes on the line.
                            string[] fitLineParts = readString.Split('\'');
                            fileNames = fileNames + fitLineParts[1] + "\t";

                        }
                    }
                    // if invalid, print and reset
                    if (readString.StartsWith(exitSequence) && functionNames != "")
                    {
                        // Decimal points become commas, so 1.5 is written as 1,5.
                        values = values.Replace(".", ",");
                        errors = errors.Replace(".", ",");

                        // Invalid rows put function text before file names, the reverse of the
                        // order used for valid rows.
                        sw.WriteLine("invalid" + "\t" + functionNames + fileNames + par + values + errors);

                        functionNames = "";
                        fileNames = "";
                        par = "";
                        values = "";
                        errors = "";
                    }
                    else
                    {
                        // parse results
                        if (readString.StartsWith(resultSequence))
                        {
                            // Consumes the parameter table with the same reader, so lines read
                            // here are never seen by the outer loop.
                            while ((readString = sr.ReadLine()) != null)
                            {
                                // Empty or one-character lines inside the table are skipped.
                                if (readString.Length < 2)
                                {
                                    continue;
                                }

                                // at the end
                                if (readString.StartsWith(finalSequence))
                                {
                                    values = values.Replace(".", ",");
                                    errors = errors.Replace(".", ",");


                                    // With both boxes checked the row holds file names, function
                                    // text, parameter names, values and errors; each unchecked box
                                    // drops its own group, while file names, values and errors are
                                    // always written.
                                    if (showNames.Checked && showParameters.Checked)
                                    {
                                        sw.WriteLine(fileNames + functionNames + par + values + errors);
                                    }
                                    else
                                    {
                                        if (showParameters.Checked)
                                            sw.WriteLine(fileNames + par + values + errors);
                                        else
                                        {
                                            if (showNames.Checked)
                                                sw.WriteLine(fileNames + functionNames + values + errors);
                                            else
                                                sw.WriteLine(fileNames + values + errors);
                                        }
                                    }

                                    functionNames = "";
                                    fileNames = "";
                                    par = "";
                                    values = "";
                                    errors = "";
                                    // Returns to the outer loop to look for the next block.
                                    break;
                                }
                                else
                                {
                                    if (readString.StartsWith(exitSequence))
                                    {
                                        values = values.Replace(".", ",");
                                        errors = errors.Replace(".", ",");

                                        sw.WriteLine("invalid" + "\t" + functionNames + fileNames + par + values + errors);

                                        functionNames = "";
                                        fileNames = "";
                                        par = "";
                                        values = "";
                                        errors = "";
                                        break;
                                    }
                                    else
                                    {
                                        // parameters
                                        readString = readString.Replace(' ', '\t');
                                        // With the space-to-tab step above and the steps below, "a
                                        // = 1.5   +/- 0.02   (1.3%)" becomes
                                        // "a\t1.5\t0.02\t(1.3%)".
                                        readString = readString.Replace("=", "");
                                        readString = readString.Replace("+/-", "");


                                        while (readString.Contains("\t\t"))
                                        {
                                            readString = readString.Replace("\t\t", "\t");
                                        }

                                        if (readString.StartsWith("\t"))
                                        {
                                            readString = readString.Substring(1, readString.Length - 1);
                                        }

                                        string[] readSplitted = readString.Split('\t');


                                        // Lines with fewer than three fields add nothing; fields
                                        // after the third, such as the percentage, are ignored.
                                        if (readSplitted.Count() >= 3)
                                        {
                                            par = par + readSplitted[0] + "\t";
                                            values = values + readSplitted[1] + "\t";
                                            errors = errors + readSplitted[2] + "\t";
                                        }


                                    }

                                }

                            }
                        }
                    }
                }

                // Closing here flushes the output before the message box appears.
                sw.Close();
                sw.Dispose();
                sr.Close();
                sr.Dispose();

                MessageBox.Show("Hotovo");

            }
        }
    }
}
