/*
 * Shows a clickable icon ad in the "GameMenu" scene and hides it in every other scene. It is a
 * persistent singleton, so it lives across scene loads. Start sets up the ad SDK, subscribes to
 * scene loads and shows the icon once. After that, each scene load calls either Show or Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BelviNia.TJAndroid.TJMiniAd;

public class Ads : SingleMonoDontDestroyOnLoad<Ads>
{
    public Image icon;
    TJDataItem iconDataItem;
    private void Start()
    {
        TJSDKBase.Instance.Setup();
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game || TJSDKBase.Instance.GetAdLocState() != BelviNia.TJAndroid.Ads.AdLocation.AdLocState.Open)
        {
            icon.gameObject.SetActive(false);
        }
        // The object survives scene loads, so this one subscription covers every later scene.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        Show();
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "GameMenu")
        {
            Show();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Hides first, then shows only outside plain Game mode, when an icon is ready and the ad location
    /// is open; otherwise closes and refreshes.
    /// </summary>
    public void Show()
    {
        icon.gameObject.SetActive(false);
        if (SingleMono<GameManager>.Instance.programRunMode != GameManager.ProgramRunMode.Game && TJMain.Instance.isIconReady() && TJSDKBase.Instance.GetAdLocState() == BelviNia.TJAndroid.Ads.AdLocation.AdLocState.Open)
        {
            icon.gameObject.SetActive(true);
            // The item is kept so that Click opens the ad currently on screen.
            iconDataItem = TJMain.Instance.GetIconData();
            icon.sprite = iconDataItem.iconSprite;
            TJMain.Instance.ShowIconEvent();
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        icon.gameObject.SetActive(false);
        // Closing also asks the SDK for fresh icon ad data and a new icon.
        TJMain.Instance.FreshAdData(ADTYPE.icon);
        TJMain.Instance.FreshIcon();
    }
    public void Click()
    {
        TJMain.Instance.OpenIconUrl(iconDataItem);
    }
}
