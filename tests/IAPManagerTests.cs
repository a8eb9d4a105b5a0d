/*
 * Checks the store. A purchase before initialisation fails with one log line. After
 * initialisation, every product is registered, and a declined payment grants nothing. Each product
 * is then completed directly through ProcessPurchase, starting from 500 currency.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class IAPManagerTests : GameTest
{
    [Fact]
    public void StoreRegistersTheProductsAndAnswersAPurchaseUnpaid()
    {
        Run("tap Shop PurchaseFullGame");
        // Before 0.1 s the store is not initialised, and this is the only line logged.
        Assert.Equal("BuyProductID FAIL. Not initialized.", Engine.log.Single());
        Run("wait 0.1", "tap Shop PurchaseFullGame");
        Assert.Contains("UnityPurchasing.Initialize remove_ads, unlock_full_game, double_money, points_bundle1, points_bundle2, points_bundle3, points_bundle4", Engine.log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'unlock_full_game', PurchaseFailureReason: PaymentDeclined", Engine.log);
        Assert.False(PlayerPrefs.HasKey("UNLOCKFULLGAME"));
    }

    [Theory]
    [InlineData("remove_ads", "ADSUNLOCK=1 Currency=500")]
    [InlineData("unlock_full_game", "ADSUNLOCK=1 CAR2=1 CAR3=1 CAR4=1 CAR5=1 Currency=500 UNLOCKFULLGAME=1")]
    [InlineData("double_money", "Currency=500 DOUBLESCORE=1")]
    [InlineData("points_bundle1", "Currency=10500")]
    [InlineData("points_bundle2", "Currency=20500")]
    [InlineData("points_bundle3", "Currency=50500")]
    [InlineData("points_bundle4", "Currency=100500")]
    [InlineData("gold_car", "Currency=500")]
    public void CompletedPurchaseGrantsItsProduct(string product, string saved)
    {
        PlayerPrefs.SetInt("Currency", 500);
        PurchaseProcessingResult result = Find<IAPManager>("Shop").ProcessPurchase(new PurchaseEventArgs(new Product(product, ProductType.Consumable)));
        Assert.Equal(PurchaseProcessingResult.Complete, result);
        // Comparing the joined list of every saved value also proves that no other key is written.
        // For example, points_bundle1 turns 500 into 10500.
        Assert.Equal(saved, string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        // An unknown product is still answered Complete, but the failure is logged.
        Assert.Equal(product == "gold_car", Engine.log.Contains("ProcessPurchase: FAIL. Unrecognized product: 'gold_car'"));
    }
}
