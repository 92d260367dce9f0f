<%@ Page Language="C#" %>
<%@ Register TagPrefix="y" Namespace="YGoogleMap" Assembly="YGoogleMap" %>
<script runat="server">
    void Map1_Event(string eventName, string[] args) {
        Map1.SendJavaScript("alert('" + eventName + "');");
    }
</script>
<form runat="server">
    <y:YCGoogleMapControl ID="Map1" runat="server" GoogleMapKey="TEST-KEY" OnRaiseGoogleMapEvent="Map1_Event"
        MapStartScript="startScriptRan();" ClickListenerScript="clickListener" />
</form>
