/*
 * Fetches pages from a running site over HTTP and matches exact fragments of the HTML they return.
 * Every request goes through Get, which joins YGOOGLEMAP_URL and the page name and fails the test
 * at once if that variable is empty.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace YGoogleMap.Tests {
    /// <summary>
    /// Requests the pages in tests/pages from the site that the start command serves
    /// (it passes the site's address in YGOOGLEMAP_URL).
    /// </summary>
    public class PageTests {
        /// <summary>
        /// Reads the whole body as UTF-8 and reports the status code. GetResponse throws a
        /// WebException on error status codes, so a failing page surfaces as an exception.
        /// </summary>
        private static string Get(string page, out HttpStatusCode status) {
            string site = Environment.GetEnvironmentVariable("YGOOGLEMAP_URL");
            Assert.False(string.IsNullOrEmpty(site), "run the tests through the start command");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(site + "/" + page);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
                status = response.StatusCode;
                return reader.ReadToEnd();
            }
        }

        private static string Get(string page) {
            HttpStatusCode status;
            return Get(page, out status);
        }

        [Fact]
        public void MapPageRendersDivApiScriptAndStartupScript() {
            string html = Get("Map.aspx");
            const string map = "ZaldaNiaSoftware_Google_Map_Map1";
            Assert.Contains("<div id=\"" + map + "\" style=\"width: 300px; height: 200px;\"></div>", html);
            Assert.Contains("<script src=\"http://maps.google.com/maps?file=api&v=2&key=TEST-KEY\"", html);
            // Assert.Single requires exactly one match of the marker comment, so a script block
            // written twice fails the test.
            Assert.Single(Regex.Matches(html, "<!-- ZaldaNia Software Google Map Script -->"));
            // The expected script is one unbroken string with no whitespace between statements, so
            // any change in the control's output spacing breaks this match.
            Assert.Contains("var " + map + " = new GMap2(document.getElementById(\"" + map + "\"));"
                + map + ".addControl(new GSmallMapControl());"
                + map + ".addControl(new GScaleControl());"
                + map + ".addControl(new GOverviewMapControl(new GSize(50, 120)));"
                + "var point = new GLatLng(35.5, 139.25);"
                + map + ".setCenter(point, 12,G_NORMAL_MAP);"
                + "marker_ZaldaNiaSoftware_Center = new GMarker(point);"
                + map + ".addOverlay(marker_ZaldaNiaSoftware_Center);}", html);
            // The three calls are for the small map, scale and overview controls. Adding a large
            // control as well would raise this count.
            Assert.Equal(3, Regex.Matches(html, "addControl").Count);
        }

        [Fact]
        public void PageWithoutGoogleMapKeyShowsMessageInsteadOfMap() {
            string html = Get("NoKey.aspx");
            Assert.Contains("Google Mapキーが設定されていません。", html);
            Assert.DoesNotContain("GMap2", html);
            Assert.DoesNotContain("maps.google.com", html);
        }

        [Fact]
        public void LicensedScriptsAreNotRenderedWithoutLicenceKey() {
            string html = Get("Licensed.aspx");
            Assert.Contains("new GMap2(", html);
            Assert.DoesNotContain("startScriptRan", html);
            Assert.DoesNotContain("clickListener", html);
            Assert.DoesNotContain("GEvent.addListener", html);
            Assert.DoesNotContain("createHttpRequest", html);
            Assert.DoesNotContain("mapEvent", html);
        }

        [Fact]
        public void ServerEventRequestEndsResponseWithoutCallingHandlerUnlicensed() {
            HttpStatusCode status;
            // The query value joins an event name and two numbers with _:_ and _;_ separators. The
            // reply must be 200 with an empty body.
            string body = Get("Licensed.aspx?ZaldaNiaSoftwareGoogleMap=click_:_1_;_2", out status);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("", body);
        }

        [Fact]
        public void CenterIsWrittenWithDecimalPointInDecimalCommaCulture() {
            // With a comma as the decimal separator, 34,7 would split into two GLatLng arguments,
            // so a point is required.
            Assert.Contains("new GLatLng(34.7, 135.5);", Get("Culture.aspx"));
        }
    }
}
