/*
 * Drives the TRC configuration dialog through its real ShowDialog loop against the XML parameter
 * file under the startup folder. Each test first writes that file, then uses Show to act on the
 * dialog once it appears and to close it if that action left it open, so ShowDialog returns. The
 * tests check what the text boxes load, what btnSave writes and returns, and that a rejected entry
 * or btnCancel leaves the file text unchanged.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Xunit;

namespace Common.Tests
{
    public class TRCConfigTests
    {
        /// <summary>
        /// All tests overwrite this one real file, and File.WriteAllText throws if the XML folder
        /// does not exist.
        /// </summary>
        private static readonly string filePath = Path.Combine(Application.StartupPath, "XML", "TemperatureRiseSlope.xml");
        /// <summary>
        /// These three arrays are parallel: boxes[i] is the text box for parameter names[i], and
        /// typed[i] is the value entered into it.
        /// </summary>
        private static readonly string[] boxes = { "txtRotatingSpeed01", "txtRotatingSpeed02", "txtTemperatureRiseTime01", "txtTemperatureRiseTime02", "txtIntervals", "txtInSampleNum", "txtOutSampleNum", "txtOutputGain", "txtConversionFactor" };
        private static readonly string[] names = { "RotatingSpeed1", "RotatingSpeed2", "RiseTime1", "RiseTime2", "SamplingInterval", "InSamplingNum", "OutSamplingNum", "OutputGain", "ConversionFactor" };
        private static readonly string[] typed = { "60", "40.5", "120", "90", "1.5", "3", "7", "2", "0.8" };

        /// <summary>
        /// Takes alternating names and values, so ("RotatingSpeed1", "60") becomes one row with
        /// ParamName and ParamValue; an odd count throws when reading i + 1.
        /// </summary>
        private static void WriteFile(params string[] namesAndValues)
        {
            string rows = "";
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                rows += "<row><ParamName>" + namesAndValues[i] + "</ParamName><ParamValue>" + namesAndValues[i + 1] + "</ParamValue></row>";
            }
            File.WriteAllText(filePath, "<NewDataSet>" + rows + "</NewDataSet>");
        }

        /// <summary>
        /// The handler is attached before ShowDialog so it runs inside the modal loop; it closes
        /// the dialog only when no DialogResult was set, otherwise ShowDialog would never return.
        /// </summary>
        private static DialogResult Show(TRCConfig dialog, Action onShown)
        {
            dialog.Shown += delegate
            {
                onShown();
                if (dialog.DialogResult == DialogResult.None)
                {
                    dialog.Close();
                }
            };
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Looks only among the form's direct child controls, and throws if the named control is
        /// missing or is not a Button.
        /// </summary>
        private static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls[buttonName]).PerformClick();
        }

        [Fact]
        public void OpeningShowsFileValuesAndDefaultsForMissingNames()
        {
            // Only two names are written, so the expected "0" and "5" for the other two boxes are
            // the dialog's own defaults.
            WriteFile("RotatingSpeed1", "60", "InSamplingNum", "3");
            TRCConfig dialog = new TRCConfig();
            string[] shown = null;
            Show(dialog, delegate
            {
                shown = new[] { "txtRotatingSpeed01", "txtInSampleNum", "txtRotatingSpeed02", "txtOutSampleNum" }
                    .Select(name => dialog.Controls[name].Text).ToArray();
            });

            Assert.Equal(new[] { "60", "3", "0", "5" }, shown);
        }

        [Fact]
        public void SaveWritesTypedValuesAndEndsWithOk()
        {
            // Every parameter starts at "0", so each typed value differs from what the file held
            // before.
            WriteFile(names.SelectMany(name => new[] { name, "0" }).ToArray());
            TRCConfig dialog = new TRCConfig();
            DialogResult result = Show(dialog, delegate
            {
                for (int i = 0; i < boxes.Length; i++)
                {
                    dialog.Controls[boxes[i]].Text = typed[i];
                }
                Click(dialog, "btnSave");
            });

            Assert.Equal(DialogResult.OK, result);
            DataSet ds = new DataSet();
            ds.ReadXml(filePath);
            // For each name in order, takes the first row whose ParamName matches and compares its
            // ParamValue with the typed text.
            Assert.Equal(typed, names.Select(name => ds.Tables["row"].Select("ParamName='" + name + "'")[0]["ParamValue"].ToString()).ToArray());
            // A second dialog confirms that the saved file loads back into the same boxes.
            TRCConfig reopened = new TRCConfig();
            string[] shown = null;
            Show(reopened, delegate
            {
                shown = boxes.Select(name => reopened.Controls[name].Text).ToArray();
            });
            Assert.Equal(typed, shown);
        }

        [Theory]
        [InlineData("txtRotatingSpeed02", "")]
        [InlineData("txtOutSampleNum", "0")]
        public void WrongEntryWritesNothingAndKeepsDialogOpen(string box, string entry)
        {
            // Every value starts at "1", so only the single bad entry is invalid.
            WriteFile(names.SelectMany(name => new[] { name, "1" }).ToArray());
            string before = File.ReadAllText(filePath);
            TRCConfig dialog = new TRCConfig();
            bool messageClosed = false, stillOpen = false;
            Control focused = null;
            // PerformClick does not return while a form opened by the save handler is open, so
            // this timer closes every open form except the dialog, and messageClosed records that
            // one appeared.
            Timer closeMessage = new Timer { Interval = 200 };
            closeMessage.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form != dialog).ToArray())
                {
                    form.Close();
                    messageClosed = true;
                    closeMessage.Stop();
                }
            };
            Show(dialog, delegate
            {
                dialog.Controls[box].Text = entry;
                closeMessage.Start();
                Click(dialog, "btnSave");
                // This runs only after that form has closed and the click has returned, so it sees
                // the state save left behind.
                stillOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
                focused = dialog.ActiveControl;
            });

            Assert.True(messageClosed);
            Assert.True(stillOpen);
            Assert.Same(dialog.Controls[box], focused);
            Assert.Equal(before, File.ReadAllText(filePath));
        }

        [Fact]
        public void CloseEndsWithCancelAndWritesNothing()
        {
            WriteFile(names.SelectMany(name => new[] { name, "1" }).ToArray());
            string before = File.ReadAllText(filePath);
            TRCConfig dialog = new TRCConfig();
            DialogResult result = DialogResult.None;
            Show(dialog, delegate
            {
                // A changed value is typed before cancelling, so an unchanged file shows that
                // cancel skipped the write.
                dialog.Controls["txtRotatingSpeed01"].Text = "99";
                Click(dialog, "btnCancel");
                result = dialog.DialogResult;
            });

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(before, File.ReadAllText(filePath));
        }
    }
}
