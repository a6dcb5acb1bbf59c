/*
 * Rows this table creates, for example through NewRow, are built as XDataRow rather than plain
 * DataRow.
 */
using System.Data;

namespace FenvaLio.SightMax.OperatorGUIv3.Utility
{
    internal class XDataTable : DataTable
    {
        protected override DataRow NewRowFromBuilder(DataRowBuilder rowBuilder)
        {
            return new XDataRow(rowBuilder);
        }
    }
}
