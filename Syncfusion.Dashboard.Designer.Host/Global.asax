<%@ Application Language="C#" %>
<script runat="server">
    // Application start: plug-ins, OAuth providers and the application's folder (see DesignerHandler.Start).
    void Application_Start(object sender, EventArgs e)
    {
        Syncfusion.Dashboard.Designer.Host.DesignerHandler.Start(HttpRuntime.AppDomainAppPath, HttpRuntime.BinDirectory);
    }
</script>
