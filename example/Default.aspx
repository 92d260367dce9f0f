<%@ Page Language="C#" %>
<%@ Register TagPrefix="y" Namespace="YGoogleMap" Assembly="YGoogleMap" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e) {
        Map1.SetCenter(35.681154, 139.767403, true);
        Map1.SetOverviewMapControlSize(150, 120);
    }
</script>
<html>
<head><title>YGoogleMap example</title></head>
<body>
<form runat="server">
    <y:YCGoogleMapControl ID="Map1" runat="server" GoogleMapKey="YOUR-GOOGLE-MAP-KEY"
        Width="500px" Height="400px" Zoom="13" UseLargeMapControl="true"
        UseMapTypeControl="true" UseOverviewMapControl="true" />
</form>
</body>
</html>
