/*
 * Checks the rules under the jobs: coin and skin bookkeeping, level rewards per run mode, which
 * contacts count, and when ads play or pay. It also drives two reusable components by hand.
 * Restart creates a new TJSDKBase each run, so tests change the run mode through Start or set
 * flags on TJSDKBase.Instance after starting and before acting.
 */
using System.Text.RegularExpressions;
using People;
using UnityEngine;
using Xunit;
using Mode = GameManager.ProgramRunMode;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : World
{
    [Fact]
    public void BuySkinChargesOnlyALockedSkinAndOnlyWhenCoinsCoverIt()
    {
        Start();
        Game.saveData.Money = 99;
        // 99 coins fail and 100 succeed, so skin 1 costs exactly 100. Buying it again returns true
        // and charges nothing because it is already unlocked.
        Assert.False(Game.BuySkin(1));
        Game.saveData.Money = 100;
        Assert.True(Game.BuySkin(1));
        Assert.Equal(0, Game.saveData.Money);
        Assert.True(Game.BuySkin(1));
        // Skin 0 is unlocked from the start, so this also succeeds and leaves the unlock list as
        // it was.
        Assert.True(Game.BuySkin(0, false));
        Assert.Equal(new[] { true, true, false }, Game.saveData.skinInfosNoodle);
    }

    [Fact]
    public void SkinPastTheUnlockListIsPaddedLockedAndNotChosen()
    {
        Start();
        // Asking for skin 5 grows the three-entry list to six with the new entries locked. A
        // locked skin is not chosen, so the current skin stays 0.
        Game.SetSkin(5);
        Assert.Equal(new[] { true, false, false, false, false, false }, Game.saveData.skinInfosNoodle);
        Assert.Equal(0, Game.saveData.curSkinNoodle);
    }

    [Fact]
    public void ReplayedLevelAddsNoSecondEntryAndDevelopmentPaysMore()
    {
        // In development mode each pass pays 500, so two passes make 1000, while the replay keeps
        // a single entry for level 1.
        Start(Mode.Game_Development);
        Play(1);
        Do("touch Goal");
        Play(1);
        Do("touch Goal");
        Assert.Single(Game.saveData.levelSaveInfos);
        Assert.Equal(1000, Game.saveData.Money);
    }

    [Fact]
    public void OnlyTheFirstNoodleContactCounts()
    {
        Start();
        Play(1);
        // A collider on any object other than the noodle passes nothing.
        var stone = new GameObject("Stone").AddComponent<Collider2D>();
        Find("Goal").SendMessage("OnTriggerEnter2D", stone);
        Assert.Null(Find("PassPanel"));
        Do("touch Goal");
        // A second noodle contact after the pass pays nothing more, leaving the single 50.
        Find("Goal").SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Find("Noodle") });
        Assert.Equal(50, Game.saveData.Money);
    }

    [Theory]
    [InlineData(Mode.Game_SDKFunc, 3, true)]
    [InlineData(Mode.Game, 4, true)]
    [InlineData(Mode.Game_SDKFunc, 4, false)]
    public void NoInterstitialUpToLevelThreeInGameModeOrWhenNotReady(Mode mode, int level, bool ready)
    {
        Start(mode);
        TJSDKBase.Instance.adsReady = ready;
        Play(level);
        Do("touch Goal");
        Assert.DoesNotContain("interstitial", output.ToString());
    }

    [Fact]
    public void RewardedAdsPayOnlyWhenReadyAndFinished()
    {
        Start();
        TJSDKBase.Instance.rewardedAdFinishes = false;
        // With rewardedAdFinishes off, GetCoins and the first Skip each play an ad that does not
        // finish, which gives the two logged lines. Once adsReady is off, the second Skip plays
        // nothing.
        Do("click GetCoins", "click 1", "click Skip");
        Assert.Null(Find("PassPanel"));
        TJSDKBase.Instance.adsReady = false;
        Do("click Skip");
        Assert.Equal(2, Regex.Matches(output.ToString(), "rewarded ad played, not finished").Count);
        Assert.Equal(0, Game.saveData.Money);
    }

    [Fact]
    public void DevelopmentModeRewardsWithoutAnAdAndShowsNoBanner()
    {
        Start(Mode.Game_Development);
        TJSDKBase.Instance.adsReady = false;
        Do("click GetCoins");
        // Development mode pays the reward without an ad and still hides the button. The skip then
        // adds 500 for the pass, making 1000.
        Assert.Equal(500, Game.saveData.Money);
        Assert.Null(Find("GetCoins"));
        Do("click 1", "click Skip");
        Assert.NotNull(Find("PassPanel"));
        Assert.Equal(1000, Game.saveData.Money);
        Assert.False(TJSDKBase.Instance.bannerShown);
        Assert.DoesNotContain("rewarded ad", output.ToString());
    }

    [Fact]
    public void GameModeHidesTheIconRewardSkipAndBanner()
    {
        Start(Mode.Game);
        Assert.Null(Find("AdIcon"));
        Assert.Null(Find("GetCoins"));
        Do("click 1");
        Assert.Null(Find("Skip"));
        Assert.False(TJSDKBase.Instance.bannerShown);
    }

    [Fact]
    public void ClosedAdLocationHidesTheIcon()
    {
        Start();
        // The flag is set after Start because each run gets a new SDK; it takes effect when the
        // menu loads again.
        TJSDKBase.Instance.adLocationOpen = false;
        Do("click 1", "touch Floor", "click FailMenu");
        Assert.Null(Find("AdIcon"));
    }

    [Fact]
    public void StepDisabledAtAwakeIsSkipped()
    {
        Start();
        // The object stays inactive while the chain is built, so the second step is already
        // disabled when the components wake. Enter on the first step then plays its Animation,
        // passes over the disabled step and reaches the Animator's jump trigger.
        var chain = new GameObject("Chain");
        chain.SetActive(false);
        var first = chain.AddComponent<PeopleAnimation>();
        var skipped = chain.AddComponent<PeopleAnimation>();
        var last = chain.AddComponent<PeopleAnimator>();
        first.animations = new[] { chain.AddComponent<Animation>() };
        skipped.animations = new[] { chain.AddComponent<Animation>() };
        first.opers = skipped.opers = new[] { new PeopleAnimation.OperStr() };
        last.animators = new[] { chain.AddComponent<Animator>() };
        last.animatorParaTriggers = new[] { new PeopleAnimator.AnimatorParaTrigger { name = "jump" } };
        skipped.enabled = false;
        chain.SetActive(true);
        first.Enter();
        Assert.Equal(new[] { "Play" }, first.animations[0].calls);
        Assert.Empty(skipped.animations[0].calls);
        Assert.Equal(new[] { "SetTrigger(jump)" }, last.animators[0].calls);
    }

    [Fact]
    public void HandleDelayDestroysItsTargetsAfterTheDelay()
    {
        Start();
        var target = new GameObject("Target");
        var delay = new GameObject("Delay").AddComponent<HandleDelay>();
        delay.targets = new[] { target };
        // Without a random delay the targets are destroyed after about one second: alive at 0.9 s
        // and gone by 1.1 s.
        Do("wait 0.9");
        Assert.False(target == null);
        Do("wait 0.2");
        Assert.True(target == null);

        target = new GameObject("Target");
        delay = new GameObject("Delay").AddComponent<HandleDelay>();
        delay.targets = new[] { target };
        // With the random range 2 to 3 s, the delay falls after 1.9 s and no later than 3.1 s, so
        // both checks hold for any value drawn.
        delay.DelayWithRandom = true;
        delay.DalayRamdom = new Vector2(2, 3);
        Do("wait 1.9");
        Assert.False(target == null);
        Do("wait 1.2");
        Assert.True(target == null);
    }
}
