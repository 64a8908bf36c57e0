using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After a delay, destroys or activates every target.
/// </summary>
public class HandleDelay : MonoBehaviour
{
    public enum HandleType
    {
        Destroy,
        Active,
    }

    public HandleType handleType;
    public GameObject[] targets;
    /// <summary>
    /// The random-delay fields are shown only when DelayWithRandom is on; the wait is then a random
    /// time between DalayRamdom.x and .y, else the fixed Delay.
    /// </summary>
    [Header("使用随机")]
    public bool DelayWithRandom;
    [ConditionHideBool("DelayWithRandom", false, info = "随机延迟")]
    public Vector2 DalayRamdom;
    [ConditionHideBool("DelayWithRandom", invert = true, info = "固定延迟")]
    public float Delay = 1;

    IEnumerator Start()
    {
        // Scale is reset before the wait, so the object shows at unit scale during the delay.
        transform.localScale = Vector3.one;
        // Scaled time, so a Time.timeScale of 0 holds the action back.
        yield return new WaitForSeconds(DelayWithRandom ? Random.Range(DalayRamdom.x, DalayRamdom.y) : Delay);
        switch (handleType)
        {
            case HandleType.Destroy:
                foreach (var item in targets)
                {
                    Destroy(item);
                }
                break;
            case HandleType.Active:
                foreach (var item in targets)
                {
                    item.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
}
