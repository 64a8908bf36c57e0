// The game's scenes, built in code: they stand for the scene files, which are not written. Art is blank sprites.
using System;
using System.Linq;
using System.Reflection;
using People;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>LevelSelect.LevelMax: one scene for each level button.</summary>
    public const int LevelCount = 30;

    /// <summary>Registers GameMenu and Level001 to Level030 with the engine.</summary>
    public static void Register(GameManager.ProgramRunMode mode)
    {
        // GameMenu's builder captures the run mode. All levels share the single Level builder,
        // named by three-digit number: i = 7 gives Level007.
        Engine.RegisterScene("GameMenu", () => GameMenu(mode));
        for (int i = 1; i <= LevelCount; i++)
        {
            Engine.RegisterScene($"Level{i:000}", Level);
        }
    }

    static void GameMenu(GameManager.ProgramRunMode mode)
    {
        // Builders run only inside Engine.Load while building is above zero, so AddComponent wakes
        // nothing yet. Fields set after AddComponent, such as programRunMode and the skin arrays,
        // are therefore in place before Awake runs.
        var game = Add<GameManager>("GameManager");
        game.programRunMode = mode;
        game.skinInfosNoodle = Skins("noodle", 1);
        game.skinInfosWan = Skins("bowl", 4);
        // Music is parented to the GameManager object, so it lives and dies with that object.
        Add<AudioSource>("Music", game.transform).gameObject.AddComponent<AudioControl>();

        var ads = Add<Ads>("Ads");
        ads.icon = Add<Image>("AdIcon", ads.transform);
        ads.icon.gameObject.AddComponent<Button>().onClick.AddListener(ads.Click);

        var canvas = Make("Canvas").transform;
        // The level icon template is created inactive. It never wakes or prints itself and serves
        // only as LevelSelect's prefab.
        var icon = Add<LevelIcon>("LevelIcon", Make("LevelGrid", canvas).transform, false);
        Label("Number", icon.transform, "");
        // The Finished and Current markers start hidden and Locked shown.
        icon.FinishOn = new[] { Make("Finished", icon.transform, false) };
        icon.FinishOff = new[] { Make("Locked", icon.transform) };
        icon.Cur = new[] { Make("Current", icon.transform, false) };
        icon.gameObject.AddComponent<Button>();
        Add<LevelSelect>("LevelSelect", canvas).LevelIconPrefab = icon;

        var coins = Label("Coins", canvas, "");
        coins.gameObject.AddComponent<Money>().text = coins;

        var sound = Add<AudioFunc>("Sound", canvas);
        // Both sound buttons start active; the Swap listeners below then leave one of them shown.
        var on = Button("SoundOn", sound.transform, sound.VoiceOn);
        var off = Button("SoundOff", sound.transform, sound.VoiceOff);
        void Swap(Button show, Button hide)
        {
            show.gameObject.SetActive(true);
            hide.gameObject.SetActive(false);
        }
        // Each tuple names the private event and button for one state, then which button to show
        // and which to hide. Turning the voice on shows SoundOff and hides SoundOn, and the
        // reverse for off.
        foreach (var (voiceEvent, button, show, hide) in new[] { ("VoiceOn_", on, off, on), ("VoiceOff_", off, on, off) })
        {
            // The field name must match AudioFunc's private field exactly. Otherwise GetField
            // gives null and this line throws.
            var persistent = (UnityEvent)typeof(AudioFunc).GetField(voiceEvent, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sound);
            // Swap goes on both the private event and the click, so the buttons also follow when
            // AudioFunc raises the event without a click.
            persistent.AddListener(() => Swap(show, hide));
            button.onClick.AddListener(() => Swap(show, hide));
        }

        var reward = Add<AdsHelpFunc>("GetCoins", canvas);
        reward.cdTime = 5;
        reward.gameObject.AddComponent<Button>().onClick.AddListener(reward.GotMoneyByAds);
        Label("GetCoinsLabel", reward.transform, "Watch an ad for 500 coins");

        SkinScreen("NoodleSkins", "Noodle", true, game.skinInfosNoodle, canvas);
        SkinScreen("BowlSkins", "Bowl", false, game.skinInfosWan, canvas);
        Add<Text>("Fps", canvas).gameObject.AddComponent<Fps>();
    }

    static void Level()
    {
        var manager = Add<LevelManager>("LevelManager");
        manager.timeScale = 0.5f;
        var canvas = Make("Canvas").transform;
        manager.Pass = Panel("PassPanel", "Level passed!", canvas, true);
        manager.Fail = Panel("FailPanel", "Level failed", canvas, false);
        // The Skip button starts inactive and is handed to the manager in adsEnable.
        manager.adsEnable = new[] { Button("Skip", canvas, manager.LevelPassByAds, false).gameObject };
        // Boom sits under an inactive Prefabs parent, so it is inactive in the hierarchy and never
        // wakes or prints.
        manager.Boom = Make("Boom", Make("Prefabs", null, false).transform);

        var noodle = Make("Noodle");
        // Player.Touch finds the noodle by this tag. Its Collider2D is what a trigger receives in
        // OnTriggerEnter2D.
        noodle.tag = "Noodle";
        noodle.AddComponent<Collider2D>();
        var line = noodle.AddComponent<Noodle>();
        // The three points lie on a diagonal: i = 0, 1, 2 gives (0, 4, 0), (1, 3, 0) and (2, 2,
        // 0).
        line.points = Enumerable.Range(0, 3).Select(i =>
        {
            var point = Make($"Point{i + 1}", noodle.transform).transform;
            point.position = new Vector3(i, 4 - i, 0);
            return point;
        }).ToArray();
        var noodleSkin = noodle.AddComponent<ApplySkin>();
        noodleSkin.images = new[] { Add<Image>("NoodleHead", noodle.transform) };
        noodleSkin.lineRenderer = noodle.GetComponent<LineRenderer>();
        Bowl("Bowl1", ApplySkin.SkinType.Wan1);
        Bowl("Bowl2", ApplySkin.SkinType.Wan2);

        var goal = Add<GamePass>("Goal");
        goal.triggerNoodleThen = GamePass.TriggerNoodleThen.Pass;
        // Goal is a trigger, so touching it sends OnTriggerEnter2D. Floor's collider stays solid,
        // so touching it sends OnCollisionEnter2D.
        goal.gameObject.AddComponent<Collider2D>().isTrigger = true;
        var floor = Add<GamePass>("Floor");
        floor.triggerNoodleThen = GamePass.TriggerNoodleThen.Fail;
        floor.gameObject.AddComponent<Collider2D>();
        Add<AudioSource>("Sounds").gameObject.AddComponent<AudioControl2>();

        var chef = Add<Animation>("Chef");
        var animator = chef.gameObject.AddComponent<Animator>();
        var animationStep = chef.gameObject.AddComponent<PeopleAnimation>();
        animationStep.animations = new[] { chef };
        animationStep.opers = new[]
        {
            new PeopleAnimation.OperStr { oper = PeopleAnimation.Oper.Play },
            new PeopleAnimation.OperStr { oper = PeopleAnimation.Oper.PlayByName, PlayByName = "wave" },
        };
        var animatorStep = chef.gameObject.AddComponent<PeopleAnimator>();
        animatorStep.animators = new[] { animator };
        animatorStep.animatorParaTriggers = new[] { new PeopleAnimator.AnimatorParaTrigger { name = "jump" } };
        animatorStep.animatorParaBools = new[] { new PeopleAnimator.AnimatorParaBool { name = "happy", value = true } };
        // Clicking the chef calls PeopleAnimation.Enter. Calls that reach Animation or Animator
        // are recorded and appear on the printed screen.
        chef.gameObject.AddComponent<Button>().onClick.AddListener(animationStep.Enter);

        var decorations = Add<GroupSelect>("Decorations");
        decorations.targets = new[] { "Flower", "Lamp", "Cat" }.Select(name =>
        {
            var image = Add<Image>(name, decorations.transform);
            // Each decoration's sprite is named after it in lower case, for example "flower".
            image.sprite = Blank(name.ToLower());
            return image;
        }).ToArray();

        var hint = Add<HandleDelay>("HintDelay");
        hint.handleType = HandleDelay.HandleType.Active;
        hint.Delay = 2;
        // The hint label starts inactive; HandleDelay is set to act on it after its Delay of 2.
        hint.targets = new[] { Label("Hint", hint.transform, "Slide the noodle into the bowl!", false).gameObject };

        var crumbs = Add<RandomDestroy>("Crumbs");
        crumbs.delayRandom = new Vector2(1, 3);
        // The cast makes the array an Object array, as RandomDestroy's targets field takes.
        crumbs.targets = Enumerable.Range(1, 3).Select(i => (UnityEngine.Object)Make($"Crumb{i}", crumbs.transform)).ToArray();
    }

    /// <summary>
    /// A new GameObject starts as a root. SetParent moves it, and SetActive comes last so the
    /// refresh sees its final parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    static Button Button(string name, Transform parent, Action onClick, bool active = true)
    {
        var button = Add<Button>(name, parent, active);
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sprite and its texture share the name, which is what the screen prints for images and
    /// lines.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name, texture = new Texture { name = name } };

    /// <summary>Three skins: the first free and unlocked, the others priced.</summary>
    static GameManager.SkinInfo[] Skins(string kind, int pics) => Enumerable.Range(1, 3).Select(i => new GameManager.SkinInfo
    {
        icon = Blank($"{kind} {i}"),
        pics = Enumerable.Range(1, pics).Select(p => Blank($"{kind} {i}.{p}")).ToArray(),
        price = (i - 1) * 100,
        Enable = i == 1,
    }).ToArray();

    /// <summary>One item button per skin, buying and choosing it; each has a marker for the chosen skin.</summary>
    static void SkinScreen(string name, string item, bool noodle, GameManager.SkinInfo[] skins, Transform parent)
    {
        var screen = Add<SkinSelect>(name, parent);
        screen.isNoodleSkin = noodle;
        screen.selectMarks = skins.Select((skin, i) =>
        {
            // The Select index is captured per button, so each button buys its own skin: Noodle1
            // buys skin 0.
            var button = Button($"{item}{i + 1}", screen.transform, () => screen.BuyAndSelect(i));
            button.gameObject.AddComponent<Image>().sprite = skin.icon;
            button.gameObject.AddComponent<Text>().text = $"{skin.price} coins";
            // Each skin's "Chosen" marker starts hidden and becomes the entry in selectMarks.
            return Make("Chosen", button.transform, false);
        }).ToArray();
    }

    static GameObject Panel(string name, string text, Transform parent, bool active)
    {
        var panel = Label(name, parent, text, active).gameObject;
        // The button takes its name from the panel's: PassPanel gets PassMenu and FailPanel gets
        // FailMenu. Either one queues GameMenu.
        Button(name.Replace("Panel", "Menu"), panel.transform, () => SceneManager.LoadScene("GameMenu"));
        return panel;
    }

    static void Bowl(string name, ApplySkin.SkinType skinType)
    {
        var bowl = Add<ApplySkin>(name);
        bowl.skinType = skinType;
        bowl.images = new[] { Add<Image>($"{name}Front", bowl.transform), Add<Image>($"{name}Back", bowl.transform) };
    }
}
