/*
 * Drives the shop against the store as it runs in tests, where payments are declined unless
 * StoreController.paysForTests is set, and checks the response text and coin balance.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void TheStoreInitialisesAndAnswersUnpaid()
    {
        Game game = Game.WithTeam().Run("press Shop");
        Assert.Contains("Initialized succesfull", Game.TextOf("Test Info"));

        game.Run("press Coin Pack 1");
        Assert.Contains("coinpack1', PurchaseFailureReason: PaymentDeclined", Game.TextOf("Response"));
        Assert.Equal(0, mDataManager.instance.GetCoins());

        // A second pack pressed right away still reports coinpack1, while after 300 frames the new
        // request gets its own coinpack2 response.
        game.Run("press Coin Pack 2");
        Assert.Contains("coinpack1'", Game.TextOf("Response"));

        game.Run("frames 300", "press Coin Pack 2");
        Assert.Contains("coinpack2'", Game.TextOf("Response"));
    }

    [Fact]
    public void TheFullGameIsNotSoldTwice()
    {
        Game game = Game.WithTeam().Run("press Shop");
        mDataManager.instance.SetGameBought(true);
        game.Run("press Full Game");
        Assert.Equal("", Game.TextOf("Response"));
    }

    [Fact]
    public void APaidPurchaseIsRefusedByTheReceiptValidator()
    {
        Game game = Game.WithTeam().Run("press Shop");
        // The static flag is reset in finally because tests share one process, where parallel runs
        // are off, and later tests expect declined payments.
        StoreController.paysForTests = true;
        try
        {
            game.Run("press Coin Pack 4");
        }
        finally
        {
            StoreController.paysForTests = false;
        }
        Assert.Equal("Invalid receipt, not unlocking content", Game.TextOf("Response"));
        // The refused receipt leaves coins at 0.
        Assert.Equal(0, mDataManager.instance.GetCoins());
    }

    [Fact]
    public void RestoreIsNotSupportedHere()
    {
        Game game = Game.WithTeam().Run("press Shop", "press Restore Purchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", game.Output.ToString());
    }
}
