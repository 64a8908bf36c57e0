/*
 * Switches a level button's look between finished and current by toggling three groups of objects.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour
{
    public GameObject[] FinishOn, FinishOff, Cur;
    /// <summary>
    /// Finished state: FinishOn is shown, while FinishOff and Cur are hidden.
    /// </summary>
    public void OnFinish()
    {
        foreach (var item in FinishOn)
        {
            item.SetActive(true);
        }
        foreach (var item in FinishOff)
        {
            item.SetActive(false);
        }
        foreach (var item in Cur)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Current state: only Cur is shown; FinishOn and FinishOff are hidden.
    /// </summary>
    public void OnCur()
    {
        foreach (var item in FinishOn)
        {
            item.SetActive(false);
        }
        foreach (var item in FinishOff)
        {
            item.SetActive(false);
        }
        foreach (var item in Cur)
        {
            item.SetActive(true);
        }
    }
}
