/*
 * Drives the ParseGnuplotFit Form1 window in the test process, reaching its private fields through
 * reflection. The test sets the two check boxes and clicks button2, counting each extra form that
 * appears and closing it from a timer. A click before any log path is set must show nothing and
 * write nothing. Once fitLogPath points at a copy of Log, each of four check box combinations must
 * show one form and append one block of rows to the log path plus ".parsed". The rows are then
 * compared line by line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ParseGnuplotFit;
using Xunit;

public class ParseGnuplotFitTests
{
    // Two converged fits with a failed one between them, then a fit whose parameter block is cut
    // off by the next fit's header, and a last converged fit, as gnuplot writes them to fit.log.
    const string Log = @"*******************************************************************************
Sun Dec 13 15:00:00 2026


FIT:    data read from 'lin.dat'
        format = x:z
        #datapoints = 10
        residuals are weighted equally (unit weight)

function used for fitting: f(x)
	f(x)=a*x+b
fitted parameters initialized with current variable values

After 5 iterations the fit converged.
final sum of squares of residuals : 0.0123

Final set of parameters            Asymptotic Standard Error
=======================            ==========================
a               = 2.49583          +/- 0.01203      (0.4819%)
b               = 1.025            +/- 0.06074      (5.926%)

correlation matrix of the fit parameters:
                a      b
a               1.000
b              -0.866  1.000
*******************************************************************************
Sun Dec 13 15:01:00 2026


FIT:    data read from 'lin.dat'
        format = x:z

function used for fitting: h(x)
	h(x)=c/x
         Singular matrix in Givens()
*******************************************************************************
Sun Dec 13 15:02:00 2026


FIT:    data read from 'cut.dat'

function used for fitting: k(x)
	k(x)=d*x

Final set of parameters            Asymptotic Standard Error
=======================            ==========================
d               = 1.5              +/- 0.1          (6.667%)
*******************************************************************************
Sun Dec 13 15:03:00 2026


FIT:    data read from 'quad.dat'

function used for fitting: g(x)
	g(x)=e*x**2

Final set of parameters            Asymptotic Standard Error
=======================            ==========================
e               = 3.1              +/- 0.2          (6.452%)

correlation matrix of the fit parameters:
                e
e               1.000
";

    /// <summary>
    /// Reads a private instance field by name; if no field has that name, GetField returns null and
    /// the call throws.
    /// </summary>
    static T Get<T>(Form1 form, string name) =>
        (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    // Clicks Parse with the given boxes and returns how many message boxes it showed.
    static int Parse(Form1 form, bool names, bool parameters)
    {
        Get<CheckBox>(form, "showNames").Checked = names;
        Get<CheckBox>(form, "showParameters").Checked = parameters;
        int shown = 0;
        // A Windows Forms timer ticks through the UI message loop, so while PerformClick keeps a
        // modal form open, each tick counts and closes every form other than the test form.
        var closer = new Timer { Interval = 100 };
        closer.Tick += (s, e) =>
        {
            // ToList copies the collection first, because closing a form removes it from
            // Application.OpenForms while it is being enumerated.
            foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            {
                shown++;
                other.Close();
            }
        };
        closer.Start();
        Get<Button>(form, "button2").PerformClick();
        // Disposing stops the timer so it cannot tick during a later click.
        closer.Dispose();
        return shown;
    }

    [Fact]
    public void ParseAppendsAStampedRowPerFitWithTheCheckedColumns()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string log = Path.Combine(dir, "fit.log");
        File.WriteAllText(log, Log);

        using (var form = new Form1())
        {
            form.Show();
            // With fitLogPath still unset, the click must show no form and create no ".parsed"
            // file.
            Assert.Equal(0, Parse(form, true, true));
            Assert.False(File.Exists(log + ".parsed"));

            typeof(Form1).GetField("fitLogPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, log);
            var expected = new List<string>();
            // Each tuple gives the box states and the expected leading columns of the two
            // converged fits. The data file always comes first, then the function name if names
            // are checked, then the parameter names if parameters are checked.
            foreach (var (names, parameters, lin, quad) in new[]
            {
                (true, true, "lin.dat\tf(x)\ta\tb\t", "quad.dat\tg(x)\te\t"),
                (false, true, "lin.dat\ta\tb\t", "quad.dat\te\t"),
                (true, false, "lin.dat\tf(x)\t", "quad.dat\tg(x)\t"),
                (false, false, "lin.dat\t", "quad.dat\t"),
            })
            {
                Assert.Equal(1, Parse(form, names, parameters));
                // Each block opens with a line whose text after "Reopened: " varies, so it is
                // matched only as a prefix below.
                expected.Add("Reopened: ");
                // Values come first, then their standard errors, written with a comma decimal
                // separator, so this expectation depends on the culture the program formats with.
                expected.Add(lin + "2,49583\t1,025\t0,01203\t0,06074\t");
                // The failed fit and the cut-off fit give the same rows under every box
                // combination. Each begins "invalid", then the function and the data file, and the
                // cut-off fit adds its parameter, value and error.
                expected.Add("invalid\th(x)\tlin.dat\t");
                expected.Add("invalid\tk(x)\tcut.dat\td\t1,5\t0,1\t");
                expected.Add(quad + "3,1\t0,2\t");
            }

            // The file is only appended to, so four clicks leave four blocks of five rows.
            string[] rows = File.ReadAllLines(log + ".parsed");
            Assert.Equal(expected.Count, rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                if (expected[i] == "Reopened: ")
                    Assert.StartsWith(expected[i], rows[i]);
                else
                    Assert.Equal(expected[i], rows[i]);
            }
        }
    }
}
