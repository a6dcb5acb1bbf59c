using System.Data;

namespace FenvaLio.SightMax.OperatorGUIv3.Utility
{
    /// <summary>
    /// A DataRow that carries the object it shows (e.g. the visitor session of a grid row).
    /// </summary>
    internal class XDataRow : DataRow
    {
        internal XDataRow(DataRowBuilder rowBuilder)
            : base(rowBuilder)
        {
        }

        internal object Tag { get; set; }
    }
}
