using Agilent.B1500.MdmFileConversion.Common;
using System;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter
{
    /// <summary>
    /// Wraps a failure reading a ztr file under code 10003, keeping the cause for GetMessage.
    /// </summary>
    public class ZtrReaderException : CommonException
    {
        public ZtrReaderException(Exception inner)
            : base("10003: Reading ztr file was aborted.", inner)
        {
        }
    }
}
