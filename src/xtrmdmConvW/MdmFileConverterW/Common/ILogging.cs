/*
 * Sink for progress lines, with plain, coloured and warning variants.
 */
using System.Drawing;

namespace Agilent.B1500.MdmFileConversion.Common
{
    public interface ILogging
    {
        void AppendText(string text);

        void AppendText(string text, Color color);

        void AppendWarningText(string text);
    }
}
