/*
 * Plays each job of the game end to end. Every test starts a fresh world from the GameMenu scene
 * through World.Start, optionally with a save string. It then drives the game with text commands
 * (click, touch, wait, key, menu) and checks the loaded objects, the save string in PlayerPrefs,
 * the SDK lines written to the console, and GameManager's save data. Start deletes all PlayerPrefs
 * and sends the console into output, so each test sees only its own save and log. Restart keeps
 * PlayerPrefs, which is how the tests check that progress lasts. Money asserts are running totals
 * built from 50 per passed level and 500 per coin reward in the default mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of jobs.md, played through the example's scenes.</summary>
public class JobTests : World
{
    [Fact]
    public void LevelSelectShowsFinishedCurrentAndLockedLevelsAndLoadsTheClickedOne()
    {
        // Levels 1 and 3 are finished, so level 2 is Current and level 4 is Locked. Marker returns
        // the names of a button's shown children other than Number.
        Start(save: """{"levelSaveInfos":[{"level":1,"Finish":true},{"level":3,"Finish":true}]}""");
        Assert.Equal(new[] { "Finished", "Current", "Finished", "Locked" }, new[] { "1", "2", "3", "4" }.Select(Marker));
        Assert.False(Get<Button>("4").enabled);
        Do("click 3");
        Assert.Equal(3, Game.curLevel);
        // The loaded level is confirmed through the console log, which Start redirected into
        // output.
        Assert.Contains("Level003", output.ToString());
        Assert.NotNull(Find("Goal"));
    }

    [Fact]
    public void NoodleInTheGoalPassesTheLevel()
    {
        Start();
        Do("click 1");
        // A level runs at half speed until it ends; passing it puts the scale back to 1.
        Assert.Equal(0.5f, Time.timeScale);
        Do("touch Goal");
        Assert.NotNull(Find("PassPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("Boom(Clone)"));
        Assert.Equal(50, Game.saveData.Money);
        // Saved reads PlayerPrefs directly, so this proves the pass was written out and not only
        // kept in memory.
        Assert.Contains("""{"level":1,"Finish":true}""", Saved);
    }

    [Fact]
    public void NoodleOnTheFloorFailsTheLevel()
    {
        Start();
        Do("click 1", "touch Floor");
        Assert.NotNull(Find("FailPanel"));
        Assert.Null(Find("PassPanel"));
        // A failed level pays nothing, against the 50 of a pass.
        Assert.Equal(0, Game.saveData.Money);
    }

    [Fact]
    public void LevelFourShowsAnInterstitial()
    {
        Start();
        // Play loads the level through LevelSelect.LoadLevel and runs one frame, skipping the
        // level-select clicks. The interstitial shows here on failing level 4; RuleTests covers
        // the cases where it must not.
        Play(4);
        Do("touch Floor");
        Assert.Contains("[SDK] interstitial shown", output.ToString());
    }

    [Fact]
    public void FinishedRewardedAdSkipsTheLevel()
    {
        Start();
        // Skip plays a rewarded ad, which the fresh SDK finishes, so the level passes and pays the
        // same 50 as reaching the goal.
        Do("click 1", "click Skip");
        Assert.Contains("[SDK] rewarded ad played, finished", output.ToString());
        Assert.NotNull(Find("PassPanel"));
        Assert.Equal(50, Game.saveData.Money);
    }

    [Fact]
    public void RewardedAdGivesCoinsAndHidesTheButtonForItsRealTimeCooldown()
    {
        Start();
        // With the time scale at 0, the button can only come back if its cooldown counts unscaled
        // time. A 4.9 s wait keeps it hidden and 5.1 s shows it, which brackets a cooldown of
        // about five seconds.
        Time.timeScale = 0;
        Do("click GetCoins");
        Assert.Equal(500, Game.saveData.Money);
        Assert.Contains("\"money\":500", Saved);
        Do("wait 4.9");
        Assert.Null(Find("GetCoins"));
        Do("wait 0.2");
        Assert.NotNull(Find("GetCoins"));
    }

    [Fact]
    public void CoinCounterFollowsChangesWhileEnabled()
    {
        Start();
        var coins = Get<Text>("Coins");
        Game.saveData.Money = 123;
        Assert.Equal("123", coins.text);
        // A disabled counter keeps its old text, and enabling it again refreshes it to the current
        // value, 7.
        coins.gameObject.SetActive(false);
        Game.saveData.Money = 7;
        Assert.Equal("123", coins.text);
        coins.gameObject.SetActive(true);
        Assert.Equal("7", coins.text);
    }

    [Fact]
    public void ProgressLastsToTheNextRun()
    {
        Start();
        // Fresh save data has only the first skin of the three unlocked.
        Assert.Equal(new[] { true, false, false }, Game.saveData.skinInfosNoodle);
        Do("click 1", "touch Goal", "click PassMenu", "click SoundOff", "click GetCoins", "click Bowl2");
        // Restart rebuilds the scenes and the SDK but keeps PlayerPrefs, so every check below must
        // come from the save.
        Restart();
        // 450 is the 50 for passing level 1 plus the 500 reward, less the 100 paid for Bowl2.
        Assert.Equal("450", Text("Coins"));
        Assert.Equal("Finished", Marker("1"));
        Assert.False(Game.saveData.VoiceOn);
        Assert.Equal(new[] { true, true, false }, Game.saveData.skinInfosWan);
        // Bowl2 is index 1 of the bowl skins, so the one click both unlocked and chose it.
        Assert.Equal(1, Game.saveData.curSkinWan);
        Assert.True(Chosen("Bowl2"));
    }

    [Fact]
    public void EditorMenuSavesLoadsUnlocksAndResets()
    {
        Start();
        Game.saveData.Money = 70;
        Do("menu Save");
        Game.saveData.Money = 5;
        Game.saveData.levelSaveInfos.Add(new GameManager.GameSaveData.LevelSaveInfo { level = 9 });
        // Load replaces the save data with what Save stored, so both the money change and the
        // added level 9 are undone.
        Do("menu Load");
        Assert.Equal("70", Text("Coins"));
        Assert.Empty(Game.saveData.levelSaveInfos);
        Do("menu LevelAllUnLock");
        // The unlock command marks 300 levels finished.
        Assert.Equal(300, Game.saveData.levelSaveInfos.Count(l => l.Finish));
        Do("menu Reset");
        Assert.Equal("", Saved);
    }

    [Fact]
    public void SkinsAreBoughtChosenAndWorn()
    {
        Start();
        // With 0 coins the first click buys nothing and the choice stays on skin 0. After setting
        // 100 coins the same click pays exactly 100, unlocks skin 1 and chooses it.
        Do("click Noodle2");
        Assert.Equal(0, Game.saveData.curSkinNoodle);
        Game.saveData.Money = 100;
        Do("click Noodle2");
        Assert.Equal(0, Game.saveData.Money);
        Assert.True(Chosen("Noodle2"));
        Assert.False(Chosen("Noodle1"));
        Assert.Contains("\"curSkinNoodle\":1", Saved);
        Do("click 1");
        // The chosen noodle skin reaches the level as both the head sprite and the line's texture,
        // while the bowls keep their first skin's sprites.
        Assert.Equal("noodle 2.1", Sprite("NoodleHead"));
        Assert.Equal("noodle 2.1", Get<LineRenderer>("Noodle").material.mainTexture.name);
        Assert.Equal(new[] { "bowl 1.1", "bowl 1.2", "bowl 1.3", "bowl 1.4" }, new[] { "Bowl1Front", "Bowl1Back", "Bowl2Front", "Bowl2Back" }.Select(Sprite));
    }

    [Fact]
    public void SoundSettingIsSavedAndFollowed()
    {
        Start();
        // Voice starts on, so only the SoundOff button shows.
        Assert.Null(Find("SoundOn"));
        Do("click SoundOff");
        Assert.Contains("\"voiceOn\":false", Saved);
        Assert.True(Get<AudioSource>("Music").mute);
        Assert.NotNull(Find("SoundOn"));
        Assert.Null(Find("SoundOff"));
        Do("click 1");
        Assert.False(Get<AudioSource>("Sounds").enabled);
        Find("Sounds").AddComponent<AudioControl>();
        Do("touch Floor", "click FailMenu", "click SoundOn");
        Assert.Contains("\"voiceOn\":true", Saved);
        Do("click SoundOff");
        // After the restart the saved off setting shows SoundOn at once, but Music is still
        // unmuted on load and is muted only after 0.5 s of waiting.
        Restart();
        Assert.NotNull(Find("SoundOn"));
        Assert.False(Get<AudioSource>("Music").mute);
        Do("wait 0.5");
        Assert.True(Get<AudioSource>("Music").mute);
    }

    [Fact]
    public void AdIconShowsOnTheMenuOnlyAndOpensItsLink()
    {
        Start();
        // The menu starts on the first icon; coming back to the menu from a level shows the
        // second.
        Assert.Equal("ad icon 1", Sprite("AdIcon"));
        Do("click AdIcon");
        Assert.Contains("[SDK] icon link opened: https://ads.example/icon/1", output.ToString());
        Do("click 1");
        Assert.Null(Find("AdIcon"));
        Do("touch Floor", "click FailMenu");
        Assert.Equal("ad icon 2", Sprite("AdIcon"));
    }

    [Fact]
    public void LevelShowsItsAdsAndBannerWhileLoaded()
    {
        Start();
        Do("click 1");
        // The banner shows for the level and is hidden again when the player leaves for the menu.
        Assert.True(TJSDKBase.Instance.bannerShown);
        Assert.NotNull(Find("Skip"));
        Do("touch Floor", "click FailMenu");
        Assert.False(TJSDKBase.Instance.bannerShown);
    }

    [Fact]
    public void BackKeyQuits()
    {
        Start();
        // A wait alone must not quit; only the Escape key does.
        Do("wait 1");
        Assert.False(Engine.HasQuit);
        Do("key Escape");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void FpsCounterShowsFramesPerSecond()
    {
        Start();
        Do("wait 1");
        // The counter shows the frames the engine ran during one second of waiting.
        Assert.Equal("50", Text("Fps"));
    }

    [Fact]
    public void NoodleLineFollowsItsPoints()
    {
        Start();
        Do("click 1");
        // Point2 drives the line's second position, index 1, and the line picks up the move on the
        // next frame.
        Find("Point2").transform.position = new Vector3(5, 6, 0);
        Engine.Frame();
        Assert.Equal("(5, 6, 0)", Get<LineRenderer>("Noodle").GetPosition(1).ToString());
    }

    [Fact]
    public void CharacterRunsItsAnimationChain()
    {
        Start();
        Do("click 1", "click Chef");
        // Clicking the chef runs the whole chain: the Animation step plays its default and then
        // the wave clip, and the Animator step fires jump and then sets happy.
        Assert.Equal(new[] { "Play", "Play(wave)" }, Get<Animation>("Chef").calls);
        Assert.Equal(new[] { "SetTrigger(jump)", "SetBool(happy, True)" }, Get<Animator>("Chef").calls);
    }

    [Fact]
    public void LevelPropsPickShowAndDestroyOnGameTime()
    {
        Start();
        Do("click 1");
        // Exactly one of the three props is picked and shown.
        Assert.Single(new[] { "Flower", "Lamp", "Cat" }, name => Get<Image>(name).enabled);
        // The waits add up: at 1.8 s the first crumb exists, and at 3.6 s the hint is not yet
        // shown. At 6.1 s the hint is up, and the crumb and every child of Crumbs are destroyed.
        Do("wait 1.8");
        Assert.NotNull(Find("Crumb1"));
        Do("wait 1.8");
        Assert.Null(Find("Hint"));
        Do("wait 2.5");
        Assert.NotNull(Find("Hint"));
        Assert.Null(Find("Crumb1"));
        Assert.Equal(0, Find("Crumbs").transform.childCount);
    }

    [Fact]
    public void ManagersStayOneEachAcrossLoads()
    {
        Start();
        var game = Game;
        var ads = Get<Ads>("Ads");
        Do("click 1", "touch Floor", "click FailMenu");
        // The managers survive the scene loads as the same instances and are not duplicated when
        // GameMenu loads again.
        Assert.Same(game, Game);
        Assert.Same(ads, Get<Ads>("Ads"));
        Assert.Single(Engine.Roots, root => root.name == "GameManager");
        Assert.Single(Engine.Roots, root => root.name == "Ads");
        // After the engine is reset, GameManager.Instance still answers with an object named
        // GameManager.
        Engine.Reset();
        Assert.Equal("GameManager", GameManager.Instance.name);
    }
}
