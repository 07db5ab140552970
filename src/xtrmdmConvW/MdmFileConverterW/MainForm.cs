/*
 * Window that picks xtr or ztr files and converts them one by one on a thread-pool thread, showing
 * progress in a coloured log box. Each click stores a new converter in a shared field. The worker
 * continues only while that field still holds its own converter, so Cancel, which clears it, or a
 * later click, which replaces it, stops the loop before the next file.
 */
using Agilent.B1500.MdmFileConversion.Common;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter
{
    public class MainForm : Form, ILogging
    {
        private TextBox outputFolder = new TextBox();
        private TextBox outputFile = new TextBox();
        private CheckBox appendTestName = new CheckBox { Text = "Append test name", AutoSize = true };
        private RichTextBox logBox = new RichTextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Latest run's converter, or null after Cancel; the worker loop compares against it.
        /// </summary>
        private Xtr2MdmConverter converter;

        public MainForm()
        {
            var convert = new Button { Text = "Convert..." };
            var cancel = new Button { Text = "Cancel" };

            convert.Click += ConvertClick;
            cancel.Click += (sender, e) =>
            {
                converter?.Cancel();
                converter = null;
            };
            this.Controls.Add(logBox);
            this.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Controls = { new Label { Text = "Output folder" }, outputFolder, new Label { Text = "Output file" }, outputFile, appendTestName, convert, cancel } });
        }

        [STAThread]
        public static void Main()
        {
            Application.Run(new MainForm());
        }

        public void AppendText(string text)
        {
            AppendText(text, Color.Black);
        }

        public void AppendWarningText(string text)
        {
            AppendText(text, Color.Orange);
        }

        public void AppendText(string text, Color color)
        {
            text += Environment.NewLine;
            try
            {
                // Every line also goes to a per-user log file, and a write failure reaches the
                // caller as LogWriterException before the box is touched.
                File.AppendAllText(Path.Combine(Application.LocalUserAppDataPath, "MdmFileConverterW.log"), text);
            }
            catch (Exception ex)
            {
                throw new LogWriterException(ex);
            }

            // Invoke is needed because conversions call this from a pool thread; it blocks until
            // the box is updated.
            Invoke(new Action(() =>
            {
                logBox.SelectionStart = logBox.TextLength;
                logBox.SelectionColor = color;
                logBox.AppendText(text);
            }));
        }

        private void ConvertClick(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { Multiselect = true, Filter = "xtr, ztr|*.xtr;*.ztr" };

            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Read on the UI thread before queuing, since the worker must not touch controls.
            string outputFileName = outputFile.Text;
            var running = converter = new Xtr2MdmConverter(this, new SettingsOption(), outputFolder.Text, appendTestName.Checked);
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    for (int i = 0; i < dialog.FileNames.Length && converter == running; i++)
                    {
                        running.Convert(outputFileName, dialog.FileNames[i]);
                    }
                }
                catch (Exception ex)
                {
                    // For a CommonException the inner exception's message is appended on a new
                    // line.
                    MessageBox.Show(ex is CommonException common ? common.GetMessage() : ex.Message);
                }
            });
        }
    }
}
