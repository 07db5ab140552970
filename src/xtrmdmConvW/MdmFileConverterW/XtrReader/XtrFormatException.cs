/*
 * Error for malformed xtr input; message is code 10001 plus the detail, without inner cause.
 */
using Agilent.B1500.MdmFileConversion.Common;

namespace Agilent.B1500.MdmFileConversion.XtrReader
{
    public class XtrFormatException : CommonException
    {
        public XtrFormatException(string detail)
            : base("10001: Invalid xtr format. " + detail, null)
        {
        }
    }
}
