<%@ Page Language="C#" %>
<%@ Register TagPrefix="y" Namespace="YGoogleMap" Assembly="YGoogleMap" %>
<form runat="server">
    <y:YCGoogleMapControl ID="Map1" runat="server" />
</form>
