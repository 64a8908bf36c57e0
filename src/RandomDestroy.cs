/*
 * Destroys every target after a random delay between delayRandom.x and delayRandom.y, measured in
 * scaled game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomDestroy : MonoBehaviour
{
    public Vector2 delayRandom;
    public Object[] targets;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(Random.Range(delayRandom.x, delayRandom.y));
        foreach (var item in targets)
        {
            Destroy(item);
        }
    }
}
