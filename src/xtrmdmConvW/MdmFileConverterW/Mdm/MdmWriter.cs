/*
 * Serialises one MdmData into MDM text. Input columns go in the header with their full value lists
 * and output columns as names only, followed by one data row per point across all columns.
 */
using System.IO;
using System.Linq;

namespace Agilent.B1500.MdmFileConversion.Mdm
{
    public class MdmWriter
    {
        private MdmData mdm;

        public MdmWriter(MdmData mdm)
        {
            this.mdm = mdm;
        }

        public void Write(string fileName)
        {
            // Row count comes from the first column, or zero if there are none. For example, Vd
            // with values '0 1' gives the header line '  Vd V SMU1 GROUND SMU1 0 LIST 1 2 0 1'.
            File.WriteAllLines(fileName, new[] { "! VERSION = 6.00", "BEGIN_HEADER", " ICCAP_INPUTS" }
                .Concat(mdm.Columns.Where(c => c.Input).Select(c => string.Format("  {0} {1} {2} GROUND {2} 0 LIST 1 {3} {4}", c.Name, c.Mode, c.Unit, c.Values.Length, string.Join(" ", c.Values))))
                .Concat(new[] { " ICCAP_OUTPUTS" })
                .Concat(mdm.Columns.Where(c => c.Input == false).Select(c => string.Format("  {0} {1} {2} GROUND {2} B", c.Name, c.Mode, c.Unit)))
                .Concat(new[] { "END_HEADER", string.Empty, "BEGIN_DB", string.Empty, " #" + string.Join(" ", mdm.Columns.Select(c => c.Name)) })
                .Concat(Enumerable.Range(0, mdm.Columns.Select(c => c.Values.Length).FirstOrDefault()).Select(i => " " + string.Join(" ", mdm.Columns.Select(c => c.Values[i]))))
                .Concat(new[] { "END_DB" }));
        }
    }
}
