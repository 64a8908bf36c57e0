/*
 * Per-level singleton that handles the end of a level and the ads around it. Awake hides the pass
 * panel, applies the level's time scale, enables ad buttons outside plain Game mode and shows a
 * banner in SDK mode; OnDestroy closes that banner. LevelPass and LevelFail show an interstitial
 * where allowed and open the matching result panel. A pass also resets the time scale and records
 * the result in GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BelviNia.TJAndroid;
public class LevelManager : SingleMono<LevelManager>
{
    public GameObject[] adsEnable;

    public float timeScale;

    public GameObject Pass;
    public GameObject Fail;
    public GameObject Boom;

    private void Awake()
    {
        // Runs the singleton duplicate check first.
        base.Awake();
        Pass.SetActive(false);
        Time.timeScale = timeScale;
        if (SingleMono<GameManager>.Instance.programRunMode != GameManager.ProgramRunMode.Game)
        {
            foreach (var item in adsEnable)
            {
                item.SetActive(true);
            }
        }
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game_SDKFunc)
        {
            TJSDKBase.Instance.ShowBanner(null, null);
        }
    }

    private void OnDestroy()
    {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game_SDKFunc)
        {
            TJSDKBase.Instance.CloseBanner();
        }
    }

    /// <summary>
    /// In development mode the level passes directly; otherwise a rewarded ad must be ready and
    /// must report completion.
    /// </summary>
    public void LevelPassByAds()
    {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game_Development)
        {
            LevelPass();
        }
        else if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent((b) =>
            {
                if (b)
                {
                    LevelPass();
                }
            }, null);
        }
    }

    void ShowInsert()
    {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game)
        {
            return;
        }
        // Interstitials appear only from level 4 on, and only when one is loaded.
        if (GameManager.Instance.curLevel > 3 && TJSDKBase.Instance.IsInsertReady())
        {
            TJSDKBase.Instance.ShowInsert();
        }
    }
    public void LevelPass()
    {
        ShowInsert();
        Pass.SetActive(true);
        // Returns time to normal speed, whatever timeScale the level had set.
        Time.timeScale = 1;
        Instantiate(Boom);
        // GameManager then awards coins, marks the level finished and saves.
        SingleMono<GameManager>.Instance.LevelPass();
    }

    public void LevelFail()
    {
        ShowInsert();
        Fail.SetActive(true);
    }

    void Update()
    {
    }

}
