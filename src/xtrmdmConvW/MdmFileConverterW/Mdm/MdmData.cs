/*
 * A named test whose ordered columns become one MDM file.
 */
using System.Collections.Generic;

namespace Agilent.B1500.MdmFileConversion.Mdm
{
    public class MdmData
    {
        public string Name { get; set; }

        public List<MdmColumn> Columns { get; } = new List<MdmColumn>();
    }
}
