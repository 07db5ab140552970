/*
 * An exception carrying a message and optional cause; GetMessage joins both messages on separate
 * lines for display.
 */
using System;

namespace Agilent.B1500.MdmFileConversion.Common
{
    public class CommonException : Exception
    {
        public CommonException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public string GetMessage()
        {
            return InnerException == null ? Message : Message + Environment.NewLine + InnerException.Message;
        }
    }
}
