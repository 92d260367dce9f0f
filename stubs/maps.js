// Stand-in for the Google Maps API v2 script (maps.google.com/maps?file=api&v=2), which can't be
// reached here. It draws no map: it writes into the map's div, as plain text, what the control's
// script gave it. The start command's nginx serves it for the host name maps.google.com.
function GBrowserIsCompatible() { return true; }
function GMap2(div) { this.div = div; }
GMap2.prototype.write = function (text) {
    var line = document.createElement('div');
    line.textContent = text;
    this.div.appendChild(line);
};
GMap2.prototype.addControl = function (control) { this.write('control: ' + control.name); };
GMap2.prototype.setCenter = function (point, zoom, type) {
    this.write('center: ' + point + ' zoom: ' + zoom + ' type: ' + type);
};
GMap2.prototype.addOverlay = function (marker) { this.write('marker: ' + marker.point); };
function GLatLng(lat, lng) { this.lat = lat; this.lng = lng; }
GLatLng.prototype.toString = function () { return '(' + this.lat + ', ' + this.lng + ')'; };
function GSize(width, height) { this.width = width; this.height = height; }
function GMarker(point) { this.point = point; }
function GLargeMapControl() { this.name = 'GLargeMapControl'; }
function GSmallMapControl() { this.name = 'GSmallMapControl'; }
function GMapTypeControl() { this.name = 'GMapTypeControl'; }
function GScaleControl() { this.name = 'GScaleControl'; }
function GOverviewMapControl(size) { this.name = 'GOverviewMapControl ' + size.width + 'x' + size.height; }
var G_NORMAL_MAP = 'G_NORMAL_MAP';
var GEvent = { addListener: function (map, event, handler) { map.write('listener: ' + event); } };
