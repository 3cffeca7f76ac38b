/*
 * Checks that tracking calls produce no player lines until the loader instance is first read, and
 * produce an init line plus one event line per call afterwards.
 */
using UnityEngine.Hosting;
using Xunit;

namespace Tests
{
    public class ServiceTests : GameTest
    {
        [Fact]
        public void TrackingSendsNothingBeforeTheLoaderStartsItAndTheDocumentedNamesAfter()
        {
            Tracking.TrackPlaySymbolEvent(3, "A");
            Assert.Empty(Player.Lines);

            // Only the side effect of reading the instance matters here, since the expected lines
            // start with the init line.
            _ = Loader.Instance;
            Tracking.TrackPlaySymbolEvent(3, "A");
            Tracking.TrackClickBackButtonFromSymbolEvent(5);
            Tracking.TrackClickNextButtonEvent(2);
            Tracking.TrackClickPrevButtonEvent(4);
            // Each event is logged with count 1.
            Assert.Equal(new[]
            {
                "Countly: init http://127.0.0.1 key example-key", "Countly: mg3_play_A 1", "Countly: mg5_star_button 1",
                "Countly: mg2_next_letter 1", "Countly: mg4_prev_trace 1"
            }, Player.Lines);
        }
    }
}
