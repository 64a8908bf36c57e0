using UnityEngine;

/// <summary>
/// Mutes its AudioSource whenever the voice setting changes.
/// </summary>
public class AudioControl : MonoBehaviour
{
    GameManager.GameSaveData saveData;
    System.Action<bool> voiceSetChange;
    void Start()
    {
        saveData = SingleMono<GameManager>.Instance.saveData;
        saveData.VoiceSetChange += voiceSetChange = (state) =>
        {
            GetComponent<AudioSource>().mute = !state;
        };
    }

    // The save data outlives this component, so its handler is taken off again.
    void OnDestroy()
    {
        if (saveData != null)
        {
            saveData.VoiceSetChange -= voiceSetChange;
        }
    }
}
