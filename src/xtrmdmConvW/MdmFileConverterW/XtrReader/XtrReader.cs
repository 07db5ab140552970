/*
 * Streams an xtr XML file one TestData element at a time, turning each into an MdmData exposed as
 * Mdm. Callers loop on ReadTestDataList until it returns false, taking Mdm after each true. Cancel
 * makes the next call return false, and Dispose closes the file. Missing attributes or uneven
 * value counts raise XtrFormatException.
 */
using Agilent.B1500.MdmFileConversion.Common;
using Agilent.B1500.MdmFileConversion.Mdm;
using System;
using System.Xml;
using System.Xml.Linq;

namespace Agilent.B1500.MdmFileConversion.XtrReader
{
    public class XtrReader : IDisposable
    {
        private XmlReader reader;
        private ILogging log;
        private IOption option;
        private bool canceled;

        public XtrReader(string fileName, ILogging log, IOption option)
        {
            this.reader = XmlReader.Create(fileName);
            this.log = log;
            this.option = option;
        }

        public MdmData Mdm { get; private set; }

        public bool ReadTestDataList()
        {
            if (canceled || reader.ReadToFollowing("TestData") == false)
            {
                return false;
            }

            var test = XElement.Load(reader.ReadSubtree());
            Mdm = new MdmData { Name = GetAttribute(test, "Name") };
            log.AppendText("Reading test '" + Mdm.Name + "' ...");
            // Stays -1 until the first Data is seen; every later Data must have that many values,
            // including columns dropped below.
            int count = -1;

            foreach (var data in test.Elements("Data"))
            {
                string force = (string)data.Attribute("Force");
                // A Force attribute marks an input column; values split on any whitespace with
                // empties dropped.
                var column = new MdmColumn { Name = GetAttribute(data, "Name"), Mode = GetAttribute(data, "Mode"), Unit = GetAttribute(data, "Unit"), Input = force != null, Values = data.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries) };

                if (count >= 0 && column.Values.Length != count)
                {
                    throw new XtrFormatException("Data '" + column.Name + "' has " + column.Values.Length + " values.");
                }

                count = column.Values.Length;
                // Ultra and Digital follow their own options, columns without Force are always
                // kept, and any other Force follows Others. For example, Force='Ultra' with
                // OutputForceValueUltra false is skipped.
                if (force == "Ultra" ? option.OutputForceValueUltra : force == "Digital" ? option.OutputForceValueDigital : force == null || option.OutputForceValueOthers)
                {
                    Mdm.Columns.Add(column);
                }
            }

            return true;
        }

        public void Cancel()
        {
            canceled = true;
        }

        public void Dispose()
        {
            reader.Dispose();
        }

        private static string GetAttribute(XElement element, string name)
        {
            string value = (string)element.Attribute(name);

            // Empty counts as missing, so every returned value is non-empty.
            if (string.IsNullOrEmpty(value))
            {
                throw new XtrFormatException(element.Name + " has no " + name + ".");
            }

            return value;
        }
    }
}
