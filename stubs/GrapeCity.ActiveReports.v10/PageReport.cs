// Stand-in for ActiveReports 10 page reports (GrapeCity.ActiveReports, not served): only the members this project calls.
// A report definition (RDLX) is read for what the callers and the table rendering need: its parameters
// (Name, Prompt, DefaultValue/Values/Value), its data sets (Name, Query/DataSourceName, Fields/Field/DataField) and the
// hyperlinks of its text boxes (Textbox: Value =Fields!Name.Value, Action/Hyperlink).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GrapeCity.ActiveReports.Expressions;

namespace GrapeCity.ActiveReports
{
    public class PageReport
    {
        /// <summary>Loads the report definition file; a missing file throws FileNotFoundException.</summary>
        public PageReport(FileInfo reportFile)
        {
            Report = PageReportModel.Report.Load(reportFile);
        }

        public PageReportModel.Report Report { get; private set; }
    }

    public delegate void LocateDataSourceEventHandler(object sender, LocateDataSourceEventArgs args);

    /// <summary>Asks the program for the rows of one data set; the handler sets Data.</summary>
    public class LocateDataSourceEventArgs : EventArgs
    {
        internal LocateDataSourceEventArgs(string dataSourceName, string dataSetName)
        {
            DataSourceName = dataSourceName;
            DataSetName = dataSetName;
        }

        public string DataSourceName { get; private set; }
        public string DataSetName { get; private set; }
        public object Data { get; set; }
    }
}

namespace GrapeCity.ActiveReports.PageReportModel
{
    public class Report
    {
        internal string Name;
        internal readonly List<DataSet> DataSets = new List<DataSet>();
        /// <summary>Field name → hyperlink expression of the text box that shows that field.</summary>
        internal readonly Dictionary<string, string> Hyperlinks = new Dictionary<string, string>();

        public Report()
        {
            ReportParameters = new Collection<ReportParameter>();
        }

        public Collection<ReportParameter> ReportParameters { get; private set; }

        internal static Report Load(FileInfo file)
        {
            if (!file.Exists)
            {
                throw new FileNotFoundException("Report definition not found.", file.FullName);
            }
            XElement root = XDocument.Load(file.FullName).Root;
            Report report = new Report { Name = Path.GetFileNameWithoutExtension(file.Name) };
            foreach (XElement p in Descendants(root, "ReportParameter"))
            {
                ReportParameter parameter = new ReportParameter { Name = (string)p.Attribute("Name"), Prompt = Child(p, "Prompt") };
                XElement values = Descendants(p, "Values").FirstOrDefault();
                if (values != null)
                {
                    foreach (XElement v in Descendants(values, "Value"))
                    {
                        parameter.DefaultValue.Values.Add(v.Value);
                    }
                }
                report.ReportParameters.Add(parameter);
            }
            foreach (XElement d in Descendants(root, "DataSet"))
            {
                DataSet dataSet = new DataSet { Name = (string)d.Attribute("Name"), DataSourceName = Child(d, "Query", "DataSourceName") };
                foreach (XElement f in Descendants(d, "Field"))
                {
                    string name = (string)f.Attribute("Name");
                    dataSet.Fields.Add(new KeyValuePair<string, string>(name, Child(f, "DataField") ?? name));
                }
                report.DataSets.Add(dataSet);
            }
            foreach (XElement t in Descendants(root, "Textbox"))
            {
                string hyperlink = Child(t, "Action", "Hyperlink");
                System.Text.RegularExpressions.Match field = System.Text.RegularExpressions.Regex.Match(Child(t, "Value") ?? "", @"^=Fields!(\w+)\.Value$");
                if (hyperlink != null && field.Success)
                {
                    report.Hyperlinks[field.Groups[1].Value] = hyperlink;
                }
            }
            return report;
        }

        private static IEnumerable<XElement> Descendants(XElement element, string localName)
        {
            return element.Descendants().Where(e => e.Name.LocalName == localName);
        }

        private static string Child(XElement element, params string[] path)
        {
            foreach (string name in path)
            {
                element = element == null ? null : element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            }
            return element == null ? null : element.Value;
        }
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
            DefaultValue = new DefaultValue();
        }

        public string Name { get; set; }
        internal string Prompt;
        public DefaultValue DefaultValue { get; private set; }
    }

    public class DefaultValue
    {
        public DefaultValue()
        {
            Values = new Collection<ExpressionInfo>();
        }

        public Collection<ExpressionInfo> Values { get; private set; }
    }

    /// <summary>A data set of the definition: its rows come from LocateDataSource; Fields are (name, data field).</summary>
    internal class DataSet
    {
        public string Name;
        public string DataSourceName;
        public readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
    }
}

namespace GrapeCity.ActiveReports.Expressions
{
    /// <summary>A value or expression text of a report definition; a string converts to it.</summary>
    public class ExpressionInfo
    {
        public ExpressionInfo(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; private set; }

        public static implicit operator ExpressionInfo(string expression)
        {
            return new ExpressionInfo(expression);
        }

        public override string ToString()
        {
            return Expression;
        }
    }
}

namespace GrapeCity.ActiveReports.Viewer.Win
{
    /// <summary>The hyperlink a viewer user clicked; Handled stops the viewer's own jump.</summary>
    public class HyperLinkEventArgs : EventArgs
    {
        public HyperLinkEventArgs(string hyperLink)
        {
            HyperLink = hyperLink;
        }

        public string HyperLink { get; private set; }
        public bool Handled { get; set; }
    }
}
