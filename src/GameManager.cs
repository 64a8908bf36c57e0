/*
 * Persistent singleton that holds the run mode, the current level, the skin catalogs and the
 * player's save data. The save is stored as JSON in PlayerPrefs under "SaveData". Start loads it
 * or, when none exists, seeds the skin unlock lists from the catalogs' Enable flags. LevelPass,
 * BuySkin and SetSkin change the save, and the money and voice setters raise events that UI
 * components subscribe to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using BelviNia.TJAndroid;
using System.Collections;

public class GameManager : SingleMonoDontDestroyOnLoad<GameManager>
{
    public ProgramRunMode programRunMode;
    /// <summary>
    /// 当前关卡
    /// </summary>
    [NonSerialized]
    public int curLevel;

    /// <summary>
    /// Awards 500 coins in development mode and 50 otherwise, then marks curLevel finished and
    /// saves. It updates the level's existing entry or adds one: passing level 4 with no entry yet
    /// appends {level 4, Finish true}.
    /// </summary>
    public void LevelPass()
    {
        if (programRunMode == ProgramRunMode.Game_Development)
        {
            saveData.Money += 500;
        }
        else
        {
            saveData.Money += 50;
        }
        var curLevelExist = saveData.levelSaveInfos.FirstOrDefault(q => q.level == this.curLevel);
        if (curLevelExist != null)
        {
            curLevelExist.Finish = true;
        }
        else
        {
            saveData.levelSaveInfos.Add(new GameSaveData.LevelSaveInfo
            {
                level = curLevel,
                Finish = true,
            });
        }
        Save();
    }
    /// <summary>
    /// Deletes every PlayerPrefs key, the save included; the saveData in memory stays as it is.
    /// </summary>
    [ContextMenu("Reset")]
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Replaces the level list with 300 entries for levels 1 to 300, all marked finished.
    /// </summary>
    [ContextMenu("LevelAllUnLock")]
    public void LevelAllUnLock()
    {
        saveData.levelSaveInfos = new List<GameSaveData.LevelSaveInfo>(300);
        for (int i = 0; i < 300; i++)
        {
            saveData.levelSaveInfos.Add(new GameSaveData.LevelSaveInfo
            {
                level = i + 1,
                Finish = true,
            });
        }
        PlayerPrefs.Save();
    }

    [ContextMenu("Save")]
    public void Save()
    {
        // JsonUtility writes public fields and SerializeField private fields, so money and voiceOn
        // are stored but the events are not.
        string save = JsonUtility.ToJson(saveData);
        PlayerPrefs.SetString("SaveData", save);
        PlayerPrefs.Save();
    }

    [ContextMenu("Load")]
    public void Load()
    {
        string save = PlayerPrefs.GetString("SaveData");
        // Overwriting the existing object, rather than creating a new one, keeps its event
        // subscribers attached.
        JsonUtility.FromJsonOverwrite(save, saveData);
        // Assigning Money to itself runs the setter, which raises MoneyChange so displays show the
        // loaded amount.
        saveData.Money = saveData.Money;
    }
    /// <summary>
    /// Runs as a coroutine: it loads or seeds the save, then after half a second of real time
    /// raises the voice setting again.
    /// </summary>
    IEnumerator Start()
    {
        var save = PlayerPrefs.GetString("SaveData");
        if (string.IsNullOrEmpty(save))
        {
            // A new save gets one unlock flag per catalog skin, copied from Enable.
            saveData.skinInfosNoodle = skinInfosNoodle.Select(q => q.Enable).ToList();
            saveData.skinInfosWan = skinInfosWan.Select(q => q.Enable).ToList();
        }
        else
        {
            Load();
        }
        yield return new WaitForSecondsRealtime(0.5f);
        // The self-assignment raises VoiceSetChange, so handlers that subscribed during that half
        // second apply the loaded setting.
        saveData.VoiceOn = saveData.VoiceOn;
    }

    #region 皮肤
    public SkinInfo[] skinInfosNoodle;
    public SkinInfo[] skinInfosWan;

    /// <summary>
    /// Only unlocked skins can be selected. The index is stored and the matching SkinSelect
    /// instance is told; nothing is saved here.
    /// </summary>
    public void SetSkin(int skin, bool isNoodleSkin = true)
    {
        if (!SkinEnable(skin, isNoodleSkin, out var skinInfos, out var skinList))
        {
            return;
        }
        if (isNoodleSkin)
        {
            saveData.curSkinNoodle = skin;
            SkinSelect.InstanceNoodle.OnSkinSelect(skin);
        }
        else
        {
            saveData.curSkinWan = skin;
            SkinSelect.InstanceWan.OnSkinSelect(skin);
        }
    }

    /// <summary>
    /// Returns true at once, without charging, for a skin that is already unlocked. Otherwise the
    /// skin is bought only if money covers the price. With 100 coins and a price of 150, the check
    /// gives -50 &lt; 0, so it returns false and nothing changes.
    /// </summary>
    public bool BuySkin(int skin, bool isNoodleSkin = true)
    {
        if (SkinEnable(skin, isNoodleSkin, out var skinInfos, out var skinList))
        {
            return true;
        }
        int price = skinInfos[skin].price;
        if (saveData.Money - price < 0)
        {
            return false;
        }

        saveData.Money -= price;
        skinList[skin] = true;
        return true;
    }

    /// <summary>
    /// Picks the catalog and unlock list for the chosen kind and returns that skin's unlock flag.
    /// An index past the end first pads the list with false: with 3 entries and skin 5, missing = 3
    /// adds entries 3, 4 and 5.
    /// </summary>
    bool SkinEnable(int skin, bool isNoodleSkin, out SkinInfo[] skinInfos, out List<bool> skinList)
    {
        if (isNoodleSkin)
        {
            skinInfos = skinInfosNoodle;
            skinList = saveData.skinInfosNoodle;
        }
        else
        {
            skinInfos = skinInfosWan;
            skinList = saveData.skinInfosWan;
        }
        if (skin >= skinList.Count)
        {
            var missing = skin - skinList.Count + 1;
            for (int i = 0; i < missing; i++)
            {
                skinList.Add(false);
            }
        }
        return skinList[skin];
    }
    #endregion
    public void Update()
    {
        // On Android the back button arrives as Escape, so pressing it quits through the SDK.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            TJSDKBase.Instance.QuitGame();
        }
    }

    /// <summary>
    /// One catalog entry per skin. pics[0] also textures the noodle line in ApplySkin, and Enable
    /// is the skin's starting unlock state.
    /// </summary>
    [Serializable]
    public class SkinInfo
    {
        public Sprite icon;
        public Sprite[] pics;
        public int price;
        public bool Enable;
    }

    [Serializable]
    public class GameSaveData
    {
        [Serializable]
        public class LevelSaveInfo
        {
            public int level;
            public bool Finish;
        }
        /// <summary>
        /// LevelPass keeps one entry per level by updating an existing entry before it would add
        /// one.
        /// </summary>
        public List<LevelSaveInfo> levelSaveInfos;

        #region 货币
        public event System.Action<int> MoneyChange;
        public int money;
        /// <summary>
        /// Every assignment raises MoneyChange with the new value, even when the value is
        /// unchanged.
        /// </summary>
        public int Money
        {
            set
            {
                money = value;
                MoneyChange?.Invoke(money);
            }
            get
            {
                return money;
            }
        }
        #endregion

        #region 声音
        /// <summary>
        /// Sound starts on in a new save.
        /// </summary>
        [SerializeField] private bool voiceOn = true;
        public event System.Action<bool> VoiceSetChange;

        /// <summary>
        /// Every assignment raises VoiceSetChange, and AudioControl mutes or unmutes on it.
        /// </summary>
        public bool VoiceOn
        {
            set
            {
                voiceOn = value;
                VoiceSetChange?.Invoke(value);
            }
            get
            {
                return voiceOn;
            }
        }
        #endregion

        #region 皮肤
        /// <summary>
        /// Unlock flags are indexed by catalog position, with true meaning owned; the curSkin
        /// values index the same catalogs.
        /// </summary>
        public List<bool> skinInfosNoodle;
        public int curSkinNoodle;

        public List<bool> skinInfosWan;
        public int curSkinWan;
        #endregion
    }

    /// <summary>
    /// Game turns the ad UI off, Game_SDKFunc also shows a banner in levels, and Game_Development
    /// grants ad rewards without showing ads.
    /// </summary>
    public enum ProgramRunMode
    {
        Game,
        Game_SDKFunc,
        Game_Development,
    }

    /// <summary>
    /// Serialized with the component, so it starts from the scene's values until Load overwrites
    /// it.
    /// </summary>
    public GameSaveData saveData;
}
