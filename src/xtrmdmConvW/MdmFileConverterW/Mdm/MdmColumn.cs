/*
 * One data column: header fields, input flag and its per-point values as strings.
 */
namespace Agilent.B1500.MdmFileConversion.Mdm
{
    public class MdmColumn
    {
        public string Name { get; set; }

        public string Mode { get; set; }

        public string Unit { get; set; }

        public bool Input { get; set; }

        public string[] Values { get; set; }
    }
}
