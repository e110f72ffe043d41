<%@ Page Language="C#" AutoEventWireup="true" CodeFile="EjInvoiceFull.aspx.cs" Inherits="EjInvoiceFull" %>
<%@ Register Assembly="CrystalDecisions.Web" Namespace="CrystalDecisions.Web" TagPrefix="CR" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>E-Journal</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lbQuestionHeader" runat="server" />
        <CR:CrystalReportViewer ID="cryView" runat="server" />
    </form>
    <script type="text/javascript"><%= script %></script>
</body>
</html>
