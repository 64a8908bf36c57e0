/*
 * A button helper that grants 500 coins for a rewarded ad, then hides itself for cdTime seconds as
 * a cooldown. In plain Game mode, where ads are off, it deactivates itself at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdsHelpFunc : MonoBehaviour
{
    public float cdTime;
    void Start()
    {
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game)
        {
            gameObject.SetActive(false);
        }
        
    }
    /// <summary>
    /// Outside development mode nothing happens unless a rewarded ad is ready. Coins are added and
    /// saved only when the SDK callback reports true.
    /// </summary>
    public void GotMoneyByAds()
    {
        // In development mode coins are granted directly, without the rewarded ad below.
        if (SingleMono<GameManager>.Instance.programRunMode == GameManager.ProgramRunMode.Game_Development)
        {
            SingleMono<GameManager>.Instance.saveData.Money += 500;
            SingleMono<GameManager>.Instance.Save();
            // The cooldown coroutine runs on the GameManager because cdProcess deactivates this
            // object, and Unity stops coroutines owned by an inactive object.
            SingleMono<GameManager>.Instance.StartCoroutine(cdProcess());
        }
        else if (TJSDKBase.Instance.IsIncentReady())
        {
            TJSDKBase.Instance.ShowIncent((b) =>
            {
                if (b)
                {
                    SingleMono<GameManager>.Instance.saveData.Money += 500;
                    SingleMono<GameManager>.Instance.Save();
                    SingleMono<GameManager>.Instance.StartCoroutine(cdProcess());
                }
            }, null);
        }
    }

    /// <summary>
    /// A cdTime of 0 leaves the button visible. The wait uses real time, so a level's timeScale
    /// does not stretch it.
    /// </summary>
    IEnumerator cdProcess()
    {
        if (cdTime == 0)
            yield break;
        gameObject.SetActive(false);
        yield return new WaitForSecondsRealtime(cdTime);
        gameObject.SetActive(true);
    }
}
