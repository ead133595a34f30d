/*
 * Writes the tables of a DataSet into one SpreadsheetML workbook file and returns the path it
 * wrote. Save opens the file and writes the processing instruction that asks for Excel. For each
 * table it writes a Worksheet named after the table, holding a Table of rows. WriteRow emits the
 * caption row and every data row the same way, choosing each cell's type from the cell's runtime
 * value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Sage.PL.ExportDataToOfficeFile
{
    /// <summary>Writes a DataSet as an Excel XML workbook: a worksheet a table, captions first.</summary>
    internal static class DataSetToOfficeFile
    {
        private const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>Where a DataSet goes when no file is named: the temp folder, named after it.</summary>
        internal static string DefaultFile(string dataSetName)
        {
            return Path.Combine(Path.GetTempPath(), dataSetName + ".xml");
        }

        internal static string Save(DataSet dataSet, string fileName)
        {
            // A null or empty name selects the temp folder; for example, DataSetName "Report"
            // gives "Report.xml" there. An existing file is overwritten.
            string file = string.IsNullOrEmpty(fileName) ? DefaultFile(dataSet.DataSetName) : fileName;
            using (XmlWriter writer = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("ss", "Workbook", SpreadsheetNamespace);
                foreach (DataTable table in dataSet.Tables)
                {
                    writer.WriteStartElement("Worksheet", SpreadsheetNamespace);
                    writer.WriteAttributeString("Name", SpreadsheetNamespace, table.TableName);
                    writer.WriteStartElement("Table", SpreadsheetNamespace);
                    // The caption row comes first, and its cells are strings, so they are always
                    // typed String.
                    WriteRow(writer, table.Columns.Cast<DataColumn>().Select(column => column.Caption));
                    foreach (DataRow row in table.Rows)
                    {
                        WriteRow(writer, row.ItemArray);
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return file;
        }

        private static void WriteRow(XmlWriter writer, IEnumerable<object> cells)
        {
            writer.WriteStartElement("Row", SpreadsheetNamespace);
            foreach (object cell in cells)
            {
                writer.WriteStartElement("Cell", SpreadsheetNamespace);
                writer.WriteStartElement("Data", SpreadsheetNamespace);
                // Only decimal, double and int cells are typed Number. Text, DBNull and every
                // other type are typed String.
                writer.WriteAttributeString("Type", SpreadsheetNamespace, cell is decimal || cell is double || cell is int ? "Number" : "String");
                // The invariant culture writes '.' as the decimal separator, and DBNull becomes an
                // empty string.
                writer.WriteString(Convert.ToString(cell, CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
