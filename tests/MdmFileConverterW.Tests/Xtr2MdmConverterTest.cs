/*
 * Converter tests that write xtr and ztr files into a fresh temporary folder and check the MDM
 * output and logged warnings through a substitute ILogging.
 */
using Agilent.B1500.MdmFileConversion.Common;
using Agilent.B1500.MdmFileConversion.MdmFileConverter;
using Ionic.Zip;
using NSubstitute;
using System.IO;
using Xunit;

namespace Agilent.B1500.MdmFileConversion.Tests
{
    public class Xtr2MdmConverterTest
    {
        /// <summary>
        /// The first TestData lacks Name, so it should only produce a warning. In the second, Vg is
        /// forced Ultra and should be absent from the output.
        /// </summary>
        private const string xtr = "<XtrFile><TestData /><TestData Name='Id/Vd'><Data Name='Vd' Mode='V' Unit='SMU1' Force='Others'>0 1</Data><Data Name='Vg' Mode='V' Unit='SMU2' Force='Ultra'>1 1</Data><Data Name='Id' Mode='I' Unit='SMU1'>1E-12 2E-6</Data></TestData></XtrFile>";
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder.
        /// </summary>
        private string folder = Directory.CreateDirectory(Path.GetTempPath() + Path.GetRandomFileName()).FullName + "/";
        private ILogging log = Substitute.For<ILogging>();

        [Fact]
        public void XtrTestsBecomeMdmFiles()
        {
            File.WriteAllText(folder + "a.xtr", xtr);

            new Xtr2MdmConverter(log, new SettingsOption(), string.Empty, true).Convert(string.Empty, folder + "a.xtr");

            Assert.Single(Directory.GetFiles(folder, "*.mdm"));
            // The test name 'Id/Vd' is appended to the file name with the slash turned into an
            // underscore.
            Assert.Equal("! VERSION = 6.00|BEGIN_HEADER| ICCAP_INPUTS|  Vd V SMU1 GROUND SMU1 0 LIST 1 2 0 1| ICCAP_OUTPUTS|  Id I SMU1 GROUND SMU1 B|END_HEADER||BEGIN_DB|| #Vd Id| 0 1E-12| 1 2E-6|END_DB", string.Join("|", File.ReadAllLines(folder + "a-Id_Vd.mdm")));
            log.Received().AppendWarningText("10001: Invalid xtr format. TestData has no Name.");
        }

        [Fact]
        public void ZtrEntriesGoToNumberedOutputFile()
        {
            var converter = new Xtr2MdmConverter(log, new SettingsOption(), string.Empty, false);
            var zip = new ZipFile();
            zip.AddEntry("1.xtr", xtr);
            zip.AddEntry("2.xtr", xtr);
            zip.Save(folder + "b.ztr");
            File.WriteAllText(folder + "c.ztr", xtr);

            converter.Convert(folder + "out", folder + "b.ztr");

            Assert.True(File.Exists(folder + "out(1).mdm"));
            // c.ztr holds plain XML, not a zip, so reading it must fail.
            Assert.Throws<ZtrReaderException>(() => converter.Convert(string.Empty, folder + "c.ztr"));
        }
    }
}
