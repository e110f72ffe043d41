/*
 * Shows a copy of a full tax invoice in a Crystal Reports viewer for the transaction, computer and
 * invoice IDs given in the query string. Page_Load defaults the session language and sets the
 * header text, then calls SetInvoiceFullTax. That method reads one invoice header row and, if it
 * finds one, loads the report file, binds the invoice's order detail rows as its data source and
 * fills each report parameter from the header row. If no row is found, it sets the public script
 * field to JavaScript that shows an alert and closes the window. OnUnload closes the shared MySQL
 * connection and releases the report document.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Globalization;
using CrystalDecisions.Web;

public partial class EjInvoiceFull : System.Web.UI.Page
{
    POSMySQL.POSControl.CDBUtil getInit = new POSMySQL.POSControl.CDBUtil();
    /// <summary>
    /// SetInvoiceFullTax replaces this with the connection from getInit, and both queries run on
    /// it; OnUnload closes it.
    /// </summary>
    MySql.Data.MySqlClient.MySqlConnection Coninit = new MySql.Data.MySqlClient.MySqlConnection();
    /// <summary>
    /// Set only when the header query returns a row, so OnUnload checks it for null before
    /// releasing it.
    /// </summary>
    CrystalDecisions.CrystalReports.Engine.ReportDocument cryrpt;
    public string script = "";

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A language ID of 2 selects the Thai texts everywhere on this page, and any other value
        // selects English.
        if (Session["LangID"] == null)
        {
            Session["LangID"] = 2;
        }

        int lang = Convert.ToInt32(Session["LangID"]);
        setTheme(lang);
        SetInvoiceFullTax();
    }

    protected void setTheme(int lang)
    {
        if (lang == 2)
        {
            lbQuestionHeader.Text = "รายงานใบเสร็จย้อนหลัง";
        }
        else
        {
            lbQuestionHeader.Text = "Old E-Journal Report";
        }
    }

    /// <summary>
    /// Runs cmd through a data adapter into a new table, then disposes cmd, so a command cannot be
    /// reused after this call; an empty result gives a table with no rows.
    /// </summary>
    private DataTable FillTable(MySql.Data.MySqlClient.MySqlCommand cmd)
    {
        DataTable table = new DataTable();
        using (MySql.Data.MySqlClient.MySqlDataAdapter adapter = new MySql.Data.MySqlClient.MySqlDataAdapter(cmd))
        {
            adapter.Fill(table);
        }
        cmd.Dispose();
        return table;
    }

    public void SetInvoiceFullTax()
    {
        Coninit = getInit.EstablishConnection();
        // All three keys must be present, because a missing key makes QueryString return null and
        // ToString then throws.
        string tranID = Request.QueryString["tranID"].ToString();
        string comid = Request.QueryString["comid"].ToString();
        string fulltaxID = Request.QueryString["fulltaxID"].ToString();
        int lang = Convert.ToInt32(Session["LangID"]);
        // The WHERE clause tests a t3 column, which drops rows where the left joins found no
        // invoice. Grouping on the transaction and computer that are already fixed by the WHERE
        // leaves at most one row, so only Rows[0] is read below.
        string sql = " select t3.* \r\n";
        sql += " from eprintreceipttransactiondetail t1   \r\n";
        sql += " left join orderfulltaxinvoicelink t2 on t1.TransactionID = t2.TransactionID and t1.ComputerID = t2.ComputerID    \r\n";
        sql += " left join eprintfulltaxinvoicedetail t3 on t2.FullTaxInvoiceID = t3.FullTaxInvoiceID and t2.FullTaxInvoiceComputerID = t3.FullTaxInvoiceComputerID  \r\n";
        sql += " where t1.ComputerID = @comid and t1.TransactionID = @tranID and  t3.fulltaxinvoiceid = @fulltaxID  \r\n";
        sql += " group by t1.transactionID,t1.Computerid  \r\n";
        MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(sql, Coninit);
        cmd.Parameters.AddWithValue("@comid", comid);
        cmd.Parameters.AddWithValue("@tranID", tranID);
        cmd.Parameters.AddWithValue("@fulltaxID", fulltaxID);
        DataTable myTable = FillTable(cmd);
        if (myTable.Rows.Count > 0)
        {
            // The report is loaded only when a header row exists, so the no-data path never opens
            // a report file.
            cryrpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            cryrpt.Load(Server.MapPath("../Crystalreport/FullInvoice.rpt"));
            // The detail rows are keyed by the invoice ID and invoice computer ID from the header
            // row, not by the query string values.
            sql = " select * from EPrintFullTaxInvoiceOrderDetail where FullTaxInvoiceID = @invoiceID";
            sql += " and FullTaxInvoiceComputerID = @invoiceComputerID";
            cmd = new MySql.Data.MySqlClient.MySqlCommand(sql, Coninit);
            cmd.Parameters.AddWithValue("@invoiceID", myTable.Rows[0]["FullTaxInvoiceID"]);
            cmd.Parameters.AddWithValue("@invoiceComputerID", myTable.Rows[0]["FullTaxInvoiceComputerID"]);
            DataTable myTableDetail = FillTable(cmd);
            // The report's rows come from the detail table, while all header values are passed as
            // separate parameters.
            cryrpt.SetDataSource(myTableDetail);

            cryrpt.SetParameterValue("FullTaxReceiptNo", myTable.Rows[0]["FullTaxReceiptNo"].ToString());
            cryrpt.SetParameterValue("ReceiptNo", myTable.Rows[0]["ReceiptNo"].ToString());
            cryrpt.SetParameterValue("CompanyName", myTable.Rows[0]["CompanyName"].ToString());
            // Joins five columns with single spaces and no check for empty values, so address
            // parts A, empty, C, P, Z give "A  C P Z".
            string comAddr = myTable.Rows[0]["CompanyAddress1"].ToString() + " " + myTable.Rows[0]["CompanyAddress2"].ToString() + " ";
            comAddr += myTable.Rows[0]["CompanyCity"].ToString() + " " + myTable.Rows[0]["CompanyProvinceName"].ToString() + " ";
            comAddr += myTable.Rows[0]["CompanyZipCode"].ToString();
            cryrpt.SetParameterValue("CompanyAddress1", comAddr);
            cryrpt.SetParameterValue("CompanyTaxID", myTable.Rows[0]["CompanyTaxID"].ToString());
            cryrpt.SetParameterValue("CompanyRegisterID", myTable.Rows[0]["CompanyRegisterID"].ToString());
            cryrpt.SetParameterValue("FullTaxProductLevelName", myTable.Rows[0]["FullTaxProductLevelName"].ToString());
            cryrpt.SetParameterValue("MemberCode", myTable.Rows[0]["MemberCode"].ToString());
            cryrpt.SetParameterValue("InvoiceName", myTable.Rows[0]["InvoiceName"].ToString());
            string InvAddr = myTable.Rows[0]["InvoiceAddress1"].ToString() + " " + myTable.Rows[0]["InvoiceAddress2"].ToString() + " ";
            InvAddr += myTable.Rows[0]["InvoiceCity"].ToString() + " " + myTable.Rows[0]["InvoiceProvinceName"].ToString() + " ";
            InvAddr += myTable.Rows[0]["InvoiceZipCode"].ToString();
            cryrpt.SetParameterValue("InvoiceAddress1", InvAddr);
            cryrpt.SetParameterValue("InvoiceNote", myTable.Rows[0]["InvoiceNote"].ToString());
            if ((myTable.Rows[0]["FullTaxVATPercent"].ToString() != ""))
            {
                if (Convert.ToDouble(myTable.Rows[0]["FullTaxVATPercent"]) > 0)
                {
                    cryrpt.SetParameterValue("Tax7", "X");
                    cryrpt.SetParameterValue("Tax0", " ");
                }
                else
                {
                    cryrpt.SetParameterValue("Tax0", "X");
                    cryrpt.SetParameterValue("Tax7", " ");
                }
            }
            else
            {
                cryrpt.SetParameterValue("Tax7", " ");
                cryrpt.SetParameterValue("Tax0", " ");
            }
            // The stored value is parsed with the server's current culture, but it is formatted
            // with th-TH, whose default calendar is Thai Buddhist. Month names are therefore Thai
            // whatever the language, and a year of 2024 prints as 2567.
            DateTime invoiceDate = Convert.ToDateTime(myTable.Rows[0]["InvoiceDate"].ToString());
            cryrpt.SetParameterValue("InvoiceDate", invoiceDate.ToString("dd MMM yyyy", new CultureInfo("th-TH")));

            if (lang == 2)
            {
                cryrpt.SetParameterValue("TextCopy", "สำเนา");
            }
            else
            {
                cryrpt.SetParameterValue("TextCopy", "Copy");
            }
            // A null total converts to an empty string, so each of these checks sends "0" instead
            // and every amount parameter gets a value; non-empty amounts are passed unformatted as
            // text.
            if ((myTable.Rows[0]["SubTotal"].ToString() != ""))
            {
                cryrpt.SetParameterValue("SubTotal", myTable.Rows[0]["SubTotal"].ToString());
            }
            else
            {
                cryrpt.SetParameterValue("SubTotal", "0");
            }

            if ((myTable.Rows[0]["TotalDiscount"].ToString() != ""))
            {
                cryrpt.SetParameterValue("TotalDiscount", myTable.Rows[0]["TotalDiscount"].ToString());
            }
            else
            {
                cryrpt.SetParameterValue("TotalDiscount", "0");
            }

            if ((myTable.Rows[0]["TotalPriceExcludeVAT"].ToString() != ""))
            {
                cryrpt.SetParameterValue("TotalPriceExcludeVAT", myTable.Rows[0]["TotalPriceExcludeVAT"].ToString());
            }
            else
            {
                cryrpt.SetParameterValue("TotalPriceExcludeVAT", "0");
            }

            if ((myTable.Rows[0]["TransactionVAT"].ToString() != ""))
            {
                cryrpt.SetParameterValue("TransactionVAT", myTable.Rows[0]["TransactionVAT"].ToString());
            }
            else
            {
                cryrpt.SetParameterValue("TransactionVAT", "0");
            }

            if ((myTable.Rows[0]["GrandTotalPrice"].ToString() != ""))
            {
                cryrpt.SetParameterValue("GrandTotalPrice", myTable.Rows[0]["GrandTotalPrice"].ToString());
            }
            else
            {
                cryrpt.SetParameterValue("GrandTotalPrice", "0");
            }

            cryrpt.SetParameterValue("GrandTotalPriceText", myTable.Rows[0]["GrandTotalPriceText"].ToString());
            // Only status "5" prints the cancel text in the session language; any other status
            // prints nothing.
            if(myTable.Rows[0]["FullTaxStatus"].ToString() == "5")
            {
                if (lang == 2)
                {
                    cryrpt.SetParameterValue("FullTaxStatus", "ยกเลิก");
                }
                else
                {
                    cryrpt.SetParameterValue("FullTaxStatus", "Cancel");
                }
            }
            else
            {
                cryrpt.SetParameterValue("FullTaxStatus", "");
            }

            cryView.ReportSource = cryrpt;
            // The viewer is given the filled report and set to ActiveX print mode.
            cryView.PrintMode = CrystalDecisions.Web.PrintMode.ActiveX;
        }
        else
        {
            // With no matching invoice, no report is bound, and the script text alerts the user
            // and closes the window.
            if (lang == 2)
            {
                script = "alert('ไม่พบข้อมูลที่ต้องการค้นหา กรุณาลองใหม่อีกครั้ง');window.close();";
            }
            else
            {
                script = "alert('No data.Please try again.');window.close();";
            }
        }
    }

    /// <summary>
    /// Runs after the page has rendered, so the viewer has finished with the report and connection
    /// before they are closed here.
    /// </summary>
    protected override void OnUnload(System.EventArgs e)
    {
        base.OnUnload(e);
        Coninit.Close();
        if (cryrpt != null)
        {
            cryrpt.Close();
            cryrpt.Dispose();
        }
    }

}
