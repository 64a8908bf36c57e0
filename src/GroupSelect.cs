/*
 * At start, enables one randomly chosen behaviour in targets and disables all the others.
 */
using UnityEngine;

public class GroupSelect : MonoBehaviour
{
    public Behaviour[] targets;
    void Start()
    {
        // The integer Range excludes its maximum, so r is always a valid index from 0 to Length -
        // 1.
        var r = UnityEngine.Random.Range(0, targets.Length);
        for (int i = 0; i < targets.Length; i++)
        {
            if (i == r)
            {
                targets[i].enabled = true;
            }
            else
            {
                targets[i].enabled = false;
            }
        }
    }
}
