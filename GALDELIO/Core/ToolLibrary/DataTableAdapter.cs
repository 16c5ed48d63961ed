/*
 * Keeps an OleDbDataAdapter together with a DataTable, so the table's changed rows can later be
 * written back through that same adapter.
 */
using System.Data;
using System.Data.OleDb;

namespace GALDELIO.Core.ToolLibrary
{
  class DataTableAdapter
  {
    private OleDbDataAdapter m_OleDbDataAdapter;
    private DataTable m_DataTable;

    public DataTable DataTable
    {
      get { return m_DataTable; }
    }

    public OleDbDataAdapter OleDbDataAdapter
    {
      get { return m_OleDbDataAdapter; }
    }

    public DataTableAdapter(OleDbDataAdapter theOleDbDataAdapter, DataTable theDataTable)
    {
      m_OleDbDataAdapter = theOleDbDataAdapter;
      m_DataTable = theDataTable;
    }

    /// <summary>
    /// Uses the adapter's commands to send the table's added, changed and deleted rows to the data
    /// source; the constructor accepts null for either argument.
    /// </summary>
    public void Update()
    {
      m_OleDbDataAdapter.Update(m_DataTable);
    }
  }
}
