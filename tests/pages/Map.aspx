<%@ Page Language="C#" %>
<%@ Register TagPrefix="y" Namespace="YGoogleMap" Assembly="YGoogleMap" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e) {
        Map1.SetCenter(35.5, 139.25, true);
        Map1.SetOverviewMapControlSize(30, 120);
    }
</script>
<form runat="server">
    <y:YCGoogleMapControl ID="Map1" runat="server" GoogleMapKey="TEST-KEY" Width="300px" Height="200px"
        Zoom="12" UseSmallMapControl="true" UseScaleControl="true" UseOverviewMapControl="true" />
</form>
