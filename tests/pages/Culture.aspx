<%@ Page Language="C#" Culture="de-DE" %>
<%@ Register TagPrefix="y" Namespace="YGoogleMap" Assembly="YGoogleMap" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e) {
        Map1.SetCenter(34.7, 135.5, true);
    }
</script>
<form runat="server">
    <y:YCGoogleMapControl ID="Map1" runat="server" GoogleMapKey="TEST-KEY" />
</form>
