using UnityEngine;

/// <summary>
/// Skin screen for noodle or bowl skins: its item buttons buy and choose a skin, its markers show the choice.
/// </summary>
public class SkinSelect : MonoBehaviour
{
    public static SkinSelect InstanceNoodle;
    public static SkinSelect InstanceWan;
    public bool isNoodleSkin = true;
    /// <summary>
    /// One marker per skin; only the chosen skin's marker is active.
    /// </summary>
    public GameObject[] selectMarks;

    private void Awake()
    {
        if (isNoodleSkin)
        {
            InstanceNoodle = this;
        }
        else
        {
            InstanceWan = this;
        }
    }

    void Start()
    {
        var saveData = SingleMono<GameManager>.Instance.saveData;
        OnSkinSelect(isNoodleSkin ? saveData.curSkinNoodle : saveData.curSkinWan);
    }

    /// <summary>
    /// For the skin item buttons: buys the skin, and when that succeeds chooses it and saves.
    /// </summary>
    public void BuyAndSelect(int skin)
    {
        var gameManager = SingleMono<GameManager>.Instance;
        if (gameManager.BuySkin(skin, isNoodleSkin))
        {
            gameManager.SetSkin(skin, isNoodleSkin);
            gameManager.Save();
        }
    }

    public void OnSkinSelect(int skin)
    {
        for (int i = 0; i < selectMarks.Length; i++)
        {
            selectMarks[i].SetActive(i == skin);
        }
    }
}
