// Stand-in for the Crystal Reports runtime: it keeps what the page hands the report
// and the viewer shows it as plain HTML; no report layout is rendered.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : System.IDisposable
    {
        public string FileName { get; private set; }
        public DataTable DataSource { get; private set; }
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public void Load(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Load report failed.", filename);
            }
            FileName = filename;
        }

        public void SetDataSource(DataTable dataTable)
        {
            DataSource = dataTable;
        }

        public void SetParameterValue(string name, object val)
        {
            Parameters[name] = val;
        }

        public void Close()
        {
            FileName = null;
            DataSource = null;
            Parameters.Clear();
        }

        public void Dispose()
        {
            Close();
        }
    }
}

namespace CrystalDecisions.Web
{
    public enum PrintMode { ActiveX }

    public class CrystalReportViewer : Control
    {
        public object ReportSource { get; set; }
        /// <summary>
        /// PrintMode is only stored and never read by Render.
        /// </summary>
        public PrintMode PrintMode { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            ReportDocument report = ReportSource as ReportDocument;
            // A ReportSource that is not a ReportDocument, such as a report file path, renders
            // nothing in this stub, unlike the real viewer, which can also load a report from a
            // path.
            if (report == null)
            {
                return;
            }
            writer.Write("<table>");
            foreach (KeyValuePair<string, object> param in report.Parameters)
            {
                writer.Write("<tr><th>{0}</th><td>{1}</td></tr>", param.Key, HttpUtility.HtmlEncode(param.Value));
            }
            writer.Write("</table><table><tr>");
            foreach (DataColumn col in report.DataSource.Columns)
            {
                writer.Write("<th>{0}</th>", col.ColumnName);
            }
            foreach (DataRow row in report.DataSource.Rows)
            {
                writer.Write("</tr><tr>");
                foreach (object cell in row.ItemArray)
                {
                    writer.Write("<td>{0}</td>", HttpUtility.HtmlEncode(cell));
                }
            }
            writer.Write("</tr></table>");
        }
    }
}
