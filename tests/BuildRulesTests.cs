/*
 * Checks rules that stand apart from ad callbacks: color to hex conversion, the store identifier
 * and rate link of each platform variant, payment lookups in Core, and paid purchases of rotation
 * packs. Variants and Core are made as bare objects with one component and no scene, except in the
 * purchase test, which plays a full run.
 */
using CyraTo.Common;
using CyraTo.Platforms.Android;
using CyraTo.Platforms.Ios;
using CyraTo.Platforms.Other;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuildRulesTests
    {
        [Fact]
        public void ColorConversionDropsAlphaAndTruncates()
        {
            // Channels are scaled to 255 and cut, not rounded: 0.5 × 255 = 127.5 gives 7F, and
            // alpha 0.3 is left out.
            Assert.Equal("#FF7F00", CyraTo.Common.Extra.GetColorConversion(new Color(1f, 0.5f, 0f, 0.3f)));
        }

        private static T Variant<T>(string _storeId) where T : AdUnitData
        {
            T extra = new GameObject("extra", typeof(T)).GetComponent<T>();
            // The store identifier is a private field of AdUnitData, so it is set by reflection on
            // the new component.
            typeof(AdUnitData).GetField("m_storeIdentifier", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(extra, _storeId);
            return extra;
        }

        [Fact]
        public void StoreIdentifierRulesOfThePlatformVariants()
        {
            Fresh.Start();
            Application.identifier = "com.example.game";
            // The Android variant ignores the stored value and returns Application.identifier, and
            // the other-platform variant returns a fixed id; the nine-digit iOS id is returned but
            // logs a warning, while the ten-digit one logs nothing.
            Assert.Equal("com.example.game", Variant<AndroidExtra>("com.other").GetStoreIdentifier());
            Assert.Equal("market://details?id=com.example.game", Variant<AndroidExtra>("").GetUrlRate());
            Assert.Equal("com.dummy.test", Variant<OtherExtra>("com.other").GetStoreIdentifier());

            Assert.Equal("123456789", Variant<IosExtra>("123456789").GetStoreIdentifier());
            Assert.Contains("Ios Store Identifier not correction", Fresh.Take());
            Assert.Equal("itms-apps://itunes.apple.com/app/id1234567890", Variant<IosExtra>("1234567890").GetUrlRate());
            Assert.Equal("", Fresh.Take());
            Variant<IosExtra>("").GetStoreIdentifier();
            Assert.Contains("Ios Store Identifier is empty", Fresh.Take());
        }

        [Fact]
        public void PaymentLookupsTakeTheFirstMatch()
        {
            Core core = new GameObject("core", typeof(Core)).GetComponent<Core>();
            core.listPaymentsId.Add(new BuyData { id_Payment = "a", bayRotation = 20 });
            core.listPaymentsId.Add(new BuyData { id_Payment = "b", bayRotation = 20 });
            core.listPaymentsId.Add(new BuyData { id_Payment = "a", bayRotation = 50 });
            // Lookups return the first match in list order: id a gives 20, not the later 50, and
            // 20 rotations gives a, not b; misses give 0 and an empty string.
            Assert.Equal(20, core.Payments_getRotationsById("a"));
            Assert.Equal(0, core.Payments_getRotationsById("zzz"));
            Assert.Equal("a", core.Payments_getIdByRotations(20));
            Assert.Equal(string.Empty, core.Payments_getIdByRotations(7));
        }

        [Fact]
        public void PaidPurchaseAddsAPackThenUnlimited()
        {
            Host host = Fresh.Playing();
            Billing.BillingStore.s_isPaid = true;
            host.core.MissingRotations();
            host.Execute("press Shop");
            host.Execute("press Buy20");
            Assert.Contains("rotations: 20  plus: off", host.Screen());
            host.Execute("press Buy50");
            // Packs add up, 20 + 50 = 70; unlimited is then stored as -1 under the Rotations key.
            Assert.Equal(70, StaticUserData.rotation);
            host.Execute("press BuyUnlimited");
            Assert.Contains("rotations: unlimited", host.Screen());
            Assert.Equal(-1, PlayerPrefs.GetInt("Rotations"));
            host.Execute("press Close");
            Assert.StartsWith("screen: Play", host.Screen());
        }
    }
}
