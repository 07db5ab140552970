/*
 * Converts a measurement file into one or more .mdm files and reports progress to the log. Convert
 * branches on the extension: a .ztr archive has each entry extracted to a temporary file and
 * converted in turn, and any other file is read directly. ConvertXtr pulls one test at a time from
 * an XtrReader, gets an output name from MakeMdmFileName and writes the test with MdmWriter. The
 * reader in use is kept in a field so that Cancel can forward to it.
 */
using Agilent.B1500.MdmFileConversion.Common;
using Agilent.B1500.MdmFileConversion.Mdm;
using Agilent.B1500.MdmFileConversion.XtrReader;
using System;
using System.Drawing;
using System.IO;
using Ionic.Zip;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter
{
    public class Xtr2MdmConverter
    {
        private const string xtrExtName = ".xtr";
        private const string ztrExtName = ".ztr";
        private const string mdmExtName = ".mdm";

        private ILogging log;
        private IOption option;
        /// <summary>
        /// Set by ConvertXtr for each input and left pointing at the last reader afterwards; null
        /// until the first conversion starts.
        /// </summary>
        private XtrReader.XtrReader xtrReader;
        private bool appendTestName;
        private string outputFolder;

        /// <summary>
        /// Only log is checked for null; appendTestName and outputFolder are used only when output
        /// names are generated.
        /// </summary>
        public Xtr2MdmConverter(ILogging log, IOption option, string outputFolder, bool appendTestName)
        {
            if (log == null)
                throw new ArgumentNullException();

            this.log = log;
            this.option = option;
            this.xtrReader = null;
            this.appendTestName = appendTestName;
            this.outputFolder = outputFolder;
        }

        public void Cancel()
        {
            if (xtrReader != null)
            {
                xtrReader.Cancel();
            }
        }

        public void Convert(string outputFile, string xtrFileName)
        {
            log.AppendText(string.Format("Reading '{0}' ...", Path.GetFileName(xtrFileName)));

            // The comparison is case-sensitive, so only a lowercase .ztr extension is handled as
            // an archive; for a plain file, one path serves as both the name source and the input.
            if (Path.GetExtension(xtrFileName) == ztrExtName)
            {
                ConvertZtr(outputFile, xtrFileName);
            }
            else
            {
                ConvertXtr(outputFile, xtrFileName, xtrFileName);
            }
        }

        private void ConvertZtr(string outputFile, string xtrFileName)
        {
            // Every entry is extracted to its own temporary file and converted, and that file is
            // deleted in finally even if the conversion throws. CommonException subclasses pass
            // through unchanged, while any other failure is wrapped as ZtrReaderException.
            try
            {
                using (ZipFile z = ZipFile.Read(xtrFileName))
                {
                    foreach (var e in z)
                    {
                        var filePath = Path.GetTempFileName();
                        try
                        {
                            using (var file = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
                            {
                                e.Extract(file);
                            }
                            ConvertXtr(outputFile, xtrFileName, filePath);
                        }
                        finally
                        {
                            File.Delete(filePath);
                        }
                    }
                }
            }
            catch (CommonException)
            {
                throw;
            }
            catch (Exception inner)
            {
                throw new ZtrReaderException(inner);
            }
        }

        /// <summary>
        /// One input can hold several tests, and each pass of the loop writes one of them to its
        /// own file until ReadTestDataList returns false.
        /// </summary>
        private void ConvertXtr(string outputFile, string xtrFileName, string inputFileName)
        {
            using (xtrReader = new XtrReader.XtrReader(inputFileName, log, this.option))
            {
                while (true)
                {
                    try
                    {
                        // insert one line

                        log.AppendText("");

                        if (xtrReader.ReadTestDataList() == false)
                        {
                            break;
                        }

                        // Names come from xtrFileName, not inputFileName, so archive entries are
                        // named after the .ztr file and not after the temporary file.
                        string mdmName = MakeMdmFileName(outputFile, xtrFileName, xtrReader.Mdm.Name);

                        log.AppendText(string.Format("Writing '{0}' ...", Path.GetFileName(mdmName)));

                        new MdmWriter(xtrReader.Mdm).Write(mdmName);

                        log.AppendText("Completed successfully.");
                    }
                    catch (XtrFormatException ex)
                    {
                        // A format error in one test is logged as a warning plus a red Failed
                        // line, and the loop goes on to the next test without abandoning the file.
                        log.AppendWarningText(ex.GetMessage());
                        log.AppendText("Failed.", Color.Red);
                    }
                }
            }
        }

        /// <summary>
        /// Example: outputFile and outputFolder empty, input C:\d\run.xtr, test name 'a/b',
        /// appendTestName true: the result is C:\d\run-a_b.mdm, or run-a_b(1).mdm if that already
        /// exists.
        /// </summary>
        private string MakeMdmFileName(string outputFile, string xtrName, string mdmName)
        {
            string fileName;

            // A non-empty outputFile is used as the base name, and .mdm is appended below in
            // either branch.
            if (outputFile != string.Empty)
            {
                fileName = outputFile;
            }
            else
            {
                char replaceChar = '_';
                string outputFolderName = outputFolder != string.Empty ? outputFolder : Path.GetDirectoryName(xtrName);
                fileName = Path.Combine(outputFolderName, Path.GetFileNameWithoutExtension(xtrName));
                if (appendTestName)
                {
                    fileName = fileName + '-' + ReplaceInvalidFileNameChars(mdmName, replaceChar);
                }
            }

            // Existing files are not overwritten: base(1).mdm, base(2).mdm and so on are tried,
            // and the first name not present is returned.
            if (File.Exists(fileName + mdmExtName))
            {
                int reTryCount = 1;

                while (true)
                {
                    string testFileName = fileName + "(" + reTryCount.ToString() + ")" + mdmExtName;

                    if (File.Exists(testFileName) == false)
                    {
                        return testFileName;
                    }

                    reTryCount++;
                }
            }
            else
            {
                return fileName + mdmExtName;
            }
        }

        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars lists is replaced, so 'a/b' becomes
        /// 'a_b'.
        /// </summary>
        private string ReplaceInvalidFileNameChars(string fileName, char replaceChar)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, replaceChar);
            }

            return fileName;
        }
    }
}
