using System.Linq;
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

            Assert.NotNull(Loader.Instance);
            Tracking.TrackPlaySymbolEvent(3, "A");
            Tracking.TrackClickBackButtonFromSymbolEvent(5);
            Tracking.TrackClickNextButtonEvent(2);
            Tracking.TrackClickPrevButtonEvent(4);
            Assert.Equal(new[]
            {
                "Countly: init http://127.0.0.1 key example-key", "Countly: mg3_play_A 1", "Countly: mg5_star_button 1",
                "Countly: mg2_next_letter 1", "Countly: mg4_prev_trace 1"
            }, Player.Lines);
        }

        [Fact]
        public void AnUnpaidPurchaseFailsWithAnErrorAndARestoreWithNothingBoughtCountsZero()
        {
            Tracking.InitTraking();
            PurchaseUtil purchases = PurchaseUtil.Instance;
            purchases.InitUnibill();
            string answer = null;
            purchases.Purchase(PurchaseUtil.TYPE_PURCHASE.LEVEL_6, () => answer = "paid", () => answer = "failed", () => answer = "cancelled");
            Assert.Equal("failed", answer);
            Assert.Equal(UnibillError.ERR_PURCHASE_NOT_PAID, purchases.getUnibillErrors().Last());
            Assert.Contains("Countly: ub_purchase_LEVEL_6_failed 1", Player.Lines);

            purchases.restoreTransaction(PurchaseUtil.TYPE_PURCHASE.LEVEL_6, () => answer = "restored", () => answer = "failed");
            Assert.Equal("restored", answer);
            Assert.Equal(0, purchases.GetPurchaseCount(PurchaseUtil.TYPE_PURCHASE.LEVEL_6));
            Assert.Contains("Countly: ub_restore_LEVEL_6_success 1", Player.Lines);
        }
    }
}
