/*
 * Enables the AudioSource only if sound is on in the save data, and reads that setting just once,
 * at start.
 */
using UnityEngine;

public class AudioControl2 : MonoBehaviour
{
    void Start()
    {
        GetComponent<AudioSource>().enabled = SingleMono<GameManager>.Instance.saveData.VoiceOn;
    }
}
