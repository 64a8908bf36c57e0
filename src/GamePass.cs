/*
 * Ends the level the first time a "Noodle"-tagged object touches this one, by trigger or by
 * collision. Depending on triggerNoodleThen, it reports either a pass or a fail to LevelManager.
 */
using UnityEngine;

public class GamePass : MonoBehaviour
{
    public enum TriggerNoodleThen
    {
        Pass,
        Fail,
    }

    public TriggerNoodleThen triggerNoodleThen;
    private bool triggerFinish;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Check(collision.tag);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Check(collision.gameObject.tag);
    }

    void Check(string tag)
    {
        if (tag != "Noodle")
        {
            return;
        }
        // Once set, the latch makes later contacts by either route return here, so only one result
        // is ever reported.
        if (triggerFinish)
        {
            return;
        }
        triggerFinish = true;
        switch (triggerNoodleThen)
        {
            case TriggerNoodleThen.Pass:
                print("GameFinish");
                LevelManager.Instance.LevelPass();
                break;
            case TriggerNoodleThen.Fail:
                print("GameFail");
                LevelManager.Instance.LevelFail();
                break;
            default:
                break;
        }
    }
}
