using System.Data;

/// <summary>Turns a host data object of one runtime class into a DataSet.</summary>
internal unsafe interface IMFCDataToDataSet
{
    DataSet ToDataSet(CObject* data);
}

/// <summary>
/// The host's tables give named columns and rows of text cells. The DataSet and its one table are
/// named after the object's class; the columns hold the cells' text.
/// </summary>
internal abstract unsafe class HostTableToDataSet : IMFCDataToDataSet
{
    public DataSet ToDataSet(CObject* data)
    {
        string name = new string((sbyte*)*(int*)Module1.CObject_GetRuntimeClass(data));
        DataSet dataSet = new DataSet(name);
        DataTable table = dataSet.Tables.Add(name);
        int columns = Module1.HostTable_ColumnCount(data);
        for (int c = 0; c < columns; c++)
        {
            table.Columns.Add(new string(Module1.HostTable_ColumnName(data, c)));
        }
        int rows = Module1.HostTable_RowCount(data);
        for (int r = 0; r < rows; r++)
        {
            IXRow* row = Module1.HostTable_Row(data, r);
            DataRow dataRow = table.NewRow();
            for (int c = 0; c < columns; c++)
            {
                dataRow[c] = new string(Module1.IXRow_GetText(row, c));
            }
            table.Rows.Add(dataRow);
        }
        return dataSet;
    }
}

internal class XRowsToDataSet : HostTableToDataSet
{
}

internal class CLcollTblToDataSet : HostTableToDataSet
{
}

internal class CTableCollToDataSet : HostTableToDataSet
{
}

internal class CLcollTraversalToDataSet : HostTableToDataSet
{
}
