/*
 * Checks two map control behaviours that need no web server. The small and large control switches
 * turn each other off only when one is set true. Sending script outside a server event raises the
 * control's exception.
 */
using Xunit;

namespace YGoogleMap.Tests {
    public class ControlTests {
        [Fact]
        public void SmallAndLargeMapControlsExcludeEachOther() {
            YCGoogleMapControl map = new YCGoogleMapControl();
            map.UseSmallMapControl = true;
            map.UseLargeMapControl = true;
            Assert.False(map.UseSmallMapControl);
            map.UseSmallMapControl = true;
            Assert.False(map.UseLargeMapControl);
            // Clearing the large switch leaves the small one set, so setting false never clears
            // the other switch.
            map.UseLargeMapControl = false;
            Assert.True(map.UseSmallMapControl);
            map.UseLargeMapControl = true;
            map.UseSmallMapControl = false;
            Assert.True(map.UseLargeMapControl);
        }

        [Fact]
        public void SendJavaScriptOutsideServerEventThrows() {
            YCGoogleMapControl map = new YCGoogleMapControl();
            Assert.Throws<YCGoogleMapException>(() => map.SendJavaScript("alert(1);"));
        }
    }
}
