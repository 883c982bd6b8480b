/*
 * Exercises the game's static life, countdown, purchase and ad classes directly and reads the
 * results back through encrypted prefs and UI components. Each test seeds prefs, calls the class
 * under test, then checks the stored counts, static flags and visible state. The helper Countdown
 * drives the clock through a few engine frames so the online time can arrive.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The rules of the game's classes that the first commit was missing, through the classes themselves.
public class RuleTests : GameTest
{
    [Fact]
    public void HeartsAndLivesNeverGoBelowZeroAndIconsFollowTheHearts()
    {
        GameObject[] icons = Enumerable.Range(0, 5).Select(i => new GameObject("icon" + i)).ToArray();
        foreach (GameObject icon in icons) icon.AddComponent<UI2DSprite>();
        // A stored count of 12 comes back as 5, so the count is capped when it is loaded.
        EncryptedPlayerPrefs.SetInt("LifeNum", 12);
        CreateLife.initialChallengeLife();
        Assert.Equal(5, CreateLife.getChallengeLife());

        EncryptedPlayerPrefs.SetInt("LifeNum", 2);
        CreateLife.initialChallengeLife();
        CreateLife.setIsLifeDeducted(false);
        // From 2 hearts, one reduction leaves one, so only the first icon stays enabled.
        CreateLife.lifeReduce(icons);
        Assert.True(CreateLife.getIsLifeDeducted());
        Assert.Equal(new[] { true, false, false, false, false }, icons.Select(i => i.GetComponent<UI2DSprite>().enabled));
        CreateLife.lifeReduce(icons);
        CreateLife.lifeReduce(icons);
        // The third reduction starts from 0 and must leave 0 in both the field and the pref.
        Assert.Equal(0, CreateLife.getChallengeLife());
        Assert.Equal(0, Pref("LifeNum"));
        Assert.DoesNotContain(icons, i => i.GetComponent<UI2DSprite>().enabled);
    }

    // Frames until the online time is read, then one more for the countdown itself.
    static int Countdown(UILabel label)
    {
        for (int i = 0; i < 3; i++)
        {
            CountDownTime_GetLife.UpdateCountDown(label);
            // Each step lets the pending request for the online time progress between update
            // calls.
            Engine.Step(0);
        }
        return CountDownTime_GetLife.initialCountdownTime;
    }

    [Fact]
    public void CountdownAddsALifeForEachFullIntervalFromTheStoredStartUpToTheCap()
    {
        UILabel label = new GameObject("countdown").AddComponent<UILabel>();
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        EncryptedPlayerPrefs.SetInt("LifeNum", 3);
        // After 1500 seconds the start moves forward 1200 seconds to now-300 while two lives bring
        // the count from 3 to the cap of 5.
        EncryptedPlayerPrefs.SetInt("CountdownTime", now - 1500);
        int online = Countdown(label);

        Assert.InRange(online, now - 5, now + 5);
        Assert.Equal(5, Pref("LifeNum"));
        Assert.Equal(now - 300, Pref("CountdownTime"));
        // The distance is measured from the moved start, not from the original one.
        Assert.Equal(online - (now - 300), CountDownTime_GetLife.timeDistance);
        Assert.Equal(TimeSpan.FromSeconds(CountDownTime_GetLife.timeLeft).ToString("m\\:ss"), label.text);

        EncryptedPlayerPrefs.SetInt("LifeNum", 9);
        EncryptedPlayerPrefs.SetInt("CountdownTime", online - 7200);
        // With the start 7200 seconds back and 9 lives, one update reaches 10 and stops there.
        CountDownTime_GetLife.UpdateCountDown(label);
        Assert.Equal(10, Pref("LifeNum"));
        // Once the count is at 10, the next update stores the current stamp as the new start.
        CountDownTime_GetLife.UpdateCountDown(label);
        Assert.Equal(CountDownTime_GetLife.currentStampTime, Pref("CountdownTime"));
    }

    [Fact]
    public void AnUnreachableClockServerIsCountedAndTriedAgain()
    {
        UILabel label = new GameObject("countdown").AddComponent<UILabel>();
        label.text = "Collecting Soul from Internet ...";
        // Port 1 on the loopback address refuses connections, so every read of the online time
        // fails quickly.
        CountDownTime_GetLife.onlineTimeUrl = "http://127.0.0.1:1/";
        int before = CountDownTime_GetLife.unableReadOnlineTimeCounter;
        Countdown(label);
        Countdown(label);
        // The check uses at least two because each round may count more than one failed attempt.
        Assert.True(CountDownTime_GetLife.unableReadOnlineTimeCounter >= before + 2);
        Assert.False(CountDownTime_GetLife.isGetInitialTime);
        Assert.Equal("Collecting Soul from Internet ...", label.text);
    }

    [Theory]
    [InlineData("10_life", "LifeNum", 10, 1)]
    [InlineData("60_life", "LifeNum", 60, 1)]
    [InlineData("25_hint", "HintNum", 25, 2)]
    [InlineData("infinite_life", "LifeInfinite", 1, 1)]
    public void APaidPurchaseGrantsItsProductAndAnUnpaidOneNothing(string product, string key, int added, int type)
    {
        BillingManager.init();
        BillingManager.purchase(product);
        // Without a paid purchase, the pref stays 0 and no thank-you is shown.
        Assert.Equal(0, Pref(key));
        Assert.False(ThankYouMessageHandler.showThankYouMessage);

        StoreBilling.PayNextPurchase();
        BillingManager.purchase(product);
        Assert.Equal(added, Pref(key));
        Assert.Equal(type, ThankYouMessageHandler.purchasedItemType);
        // Infinite life reports 999 as its added amount, but every other product reports its own
        // count.
        Assert.Equal(product == "infinite_life" ? 999 : added, ThankYouMessageHandler.addedLife_Num);
        Assert.True(ThankYouMessageHandler.showThankYouMessage);
    }

    [Fact]
    public void AFinishedAdAddsALifeAndASkippedOneDoesNot()
    {
        Ads_Handler ads = new GameObject("ads").AddComponent<Ads_Handler>();
        EncryptedPlayerPrefs.SetInt("LifeNum", 2);
        // The flag is static, so it is reset to keep an earlier test from affecting this one.
        Ads_Handler.isFinishPlayingAds = false;
        Advertisement.nextResult = ShowResult.Skipped;
        ads.ShowRewardedVideo();
        Assert.Equal(2, Pref("LifeNum"));
        Assert.False(Ads_Handler.isFinishPlayingAds);

        Advertisement.nextResult = ShowResult.Finished;
        // Only a Finished result adds a life and sets the flag, which takes the count from 2 to 3.
        ads.ShowRewardedVideo();
        Assert.Equal(3, Pref("LifeNum"));
        Assert.True(Ads_Handler.isFinishPlayingAds);
    }
}
