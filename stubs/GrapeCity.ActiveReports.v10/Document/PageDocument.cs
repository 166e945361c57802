// Stand-in for ActiveReports 10's PageDocument (GrapeCity.ActiveReports.Document, not served): only the members this project calls.
// Running the document asks LocateDataSource for each data set of the report and lays its rows out as a table;
// a column whose text box has a hyperlink carries its expression, which Hyperlink works out for a row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;

namespace GrapeCity.ActiveReports.Document
{
    public class PageDocument
    {
        private readonly PageReport report;

        public PageDocument(PageReport report)
        {
            this.report = report;
        }

        public event LocateDataSourceEventHandler LocateDataSource;

        /// <summary>Renders the report with the extension into the streams the provider makes.</summary>
        public void Render(IRenderingExtension renderingExtension, StreamProvider streams, NameValueCollection settings)
        {
            renderingExtension.Render(this, streams, settings ?? new NameValueCollection());
        }

        internal string Title
        {
            get { return report.Report.Name; }
        }

        /// <summary>"Prompt: value" for each parameter that has a value.</summary>
        internal List<string> ParameterLines()
        {
            return report.Report.ReportParameters
                .Where(p => p.DefaultValue.Values.Count > 0)
                .Select(p => (p.Prompt ?? p.Name) + ": " + string.Join(", ", p.DefaultValue.Values.Select(v => v == null ? "" : v.ToString())))
                .ToList();
        }

        /// <summary>One table per data set of the report, filled from the data LocateDataSource gives.</summary>
        internal List<DataTable> Run()
        {
            List<DataTable> tables = new List<DataTable>();
            foreach (PageReportModel.DataSet dataSet in report.Report.DataSets)
            {
                LocateDataSourceEventArgs args = new LocateDataSourceEventArgs(dataSet.DataSourceName, dataSet.Name);
                if (LocateDataSource != null)
                {
                    LocateDataSource(this, args);
                }
                // Each data set becomes one flat table of its fields in declared order; groups,
                // formatting and page layout of the report are not applied here, unlike
                // ActiveReports, which renders the designed pages.
                DataTable table = ToTable(dataSet, args.Data);
                foreach (DataColumn column in table.Columns)
                {
                    string hyperlink;
                    if (report.Report.Hyperlinks.TryGetValue(column.ColumnName, out hyperlink))
                    {
                        column.ExtendedProperties[HyperlinkKey] = hyperlink;
                    }
                }
                tables.Add(table);
            }
            return tables;
        }

        internal const string HyperlinkKey = "Hyperlink";

        /// <summary>
        /// The link of a row's cell in a hyperlink column, or null: the expression is a plain text or
        /// ="text" &amp; Fields!Name.Value &amp; ... (strings and the row's fields joined by &amp;).
        /// </summary>
        internal static string Hyperlink(DataRow row, string columnName)
        {
            string expression = row.Table.Columns.Contains(columnName) ? row.Table.Columns[columnName].ExtendedProperties[HyperlinkKey] as string : null;
            if (expression == null || !expression.StartsWith("="))
            {
                return expression;
            }
            // Only quoted strings and Fields!Name.Value terms joined by & are understood;
            // ActiveReports evaluates the whole expression language instead.
            StringBuilder link = new StringBuilder();
            int i = 1;
            while (i < expression.Length)
            {
                char c = expression[i];
                if (c == '"')
                {
                    int end = expression.IndexOf('"', i + 1);
                    link.Append(expression, i + 1, end - i - 1);
                    i = end + 1;
                }
                else if (char.IsWhiteSpace(c) || c == '&')
                {
                    i++;
                }
                else
                {
                    int end = i;
                    while (end < expression.Length && !char.IsWhiteSpace(expression[end]) && expression[end] != '&')
                    {
                        end++;
                    }
                    // A term such as Parameters!X.Value, a function call or a field the table
                    // lacks adds nothing to the link here, while ActiveReports would evaluate it.
                    Match field = Regex.Match(expression.Substring(i, end - i), @"^Fields!(\w+)\.Value$");
                    if (field.Success && row.Table.Columns.Contains(field.Groups[1].Value))
                    {
                        link.Append(Convert.ToString(row[field.Groups[1].Value]));
                    }
                    i = end;
                }
            }
            return link.ToString();
        }

        private static DataTable ToTable(PageReportModel.DataSet dataSet, object data)
        {
            DataTable table = new DataTable(dataSet.Name);
            List<object> rows = Rows(data);
            List<KeyValuePair<string, string>> fields = dataSet.Fields;
            if (fields.Count == 0)
            {
                fields = Columns(data, rows).Select(c => new KeyValuePair<string, string>(c, c)).ToList();
            }
            foreach (KeyValuePair<string, string> field in fields)
            {
                table.Columns.Add(field.Key, typeof(object));
            }
            foreach (object row in rows)
            {
                table.Rows.Add(fields.Select(f => Value(row, f.Value) ?? DBNull.Value).ToArray());
            }
            return table;
        }

        private static List<object> Rows(object data)
        {
            if (data == null)
            {
                return new List<object>();
            }
            if (data is System.Data.DataSet)
            {
                data = ((System.Data.DataSet)data).Tables.Count > 0 ? ((System.Data.DataSet)data).Tables[0] : null;
            }
            if (data is IListSource)
            {
                data = ((IListSource)data).GetList();
            }
            if (data is IEnumerable && !(data is string))
            {
                return ((IEnumerable)data).Cast<object>().ToList();
            }
            return new List<object> { data };
        }

        private static IEnumerable<string> Columns(object data, List<object> rows)
        {
            DataTable source = data as DataTable ?? (data is System.Data.DataSet && ((System.Data.DataSet)data).Tables.Count > 0 ? ((System.Data.DataSet)data).Tables[0] : null);
            if (source != null)
            {
                return source.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            }
            object first = rows.FirstOrDefault(r => r != null);
            if (first == null || first is string || first.GetType().IsPrimitive)
            {
                return new[] { "Value" };
            }
            return first.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0).Select(p => p.Name);
        }

        /// <summary>A row's value for a data field: a column, a dictionary key, a property or a field of that name.</summary>
        private static object Value(object row, string dataField)
        {
            if (row == null)
            {
                return null;
            }
            if (row is DataRowView)
            {
                row = ((DataRowView)row).Row;
            }
            if (row is DataRow)
            {
                DataRow dataRow = (DataRow)row;
                return dataRow.Table.Columns.Contains(dataField) ? dataRow[dataField] : null;
            }
            if (row is IDictionary)
            {
                return ((IDictionary)row).Contains(dataField) ? ((IDictionary)row)[dataField] : null;
            }
            if (row is string || row.GetType().IsPrimitive)
            {
                return row;
            }
            const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;
            PropertyInfo property = row.GetType().GetProperty(dataField, Flags);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                return property.GetValue(row, null);
            }
            FieldInfo field = row.GetType().GetField(dataField, Flags);
            return field == null ? null : field.GetValue(row);
        }
    }
}

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>Turns a document into output files (here: Excel).</summary>
    public interface IRenderingExtension
    {
        void Render(Document.PageDocument document, StreamProvider streams, NameValueCollection settings);
    }
}
