/*
 * Wraps a failure while writing the log file in a CommonException with message code 10004, keeping
 * the original as the inner exception.
 */
using Agilent.B1500.MdmFileConversion.Common;
using System;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter
{
    public class LogWriterException : CommonException
    {
        public LogWriterException(Exception inner)
            : base("10004: Writing log file was aborted.", inner)
        {
        }
    }
}
