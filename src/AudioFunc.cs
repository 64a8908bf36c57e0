/*
 * Voice toggle for the UI. VoiceOn and VoiceOff store the setting, which raises VoiceSetChange,
 * and then save it. Start fires the inspector event that matches the saved state.
 */
using UnityEngine.Events;
using UnityEngine;

public class AudioFunc : MonoBehaviour
{
    [SerializeField]
    UnityEvent VoiceOn_;
    [SerializeField]
    UnityEvent VoiceOff_;
    public void VoiceOn()
    {
        SingleMono<GameManager>.Instance.saveData.VoiceOn = true;
        SingleMono<GameManager>.Instance.Save();
    }
    public void VoiceOff()
    {
        SingleMono<GameManager>.Instance.saveData.VoiceOn = false;
        SingleMono<GameManager>.Instance.Save();
    }
    void Start()
    {
        if (SingleMono<GameManager>.Instance.saveData.VoiceOn)
        {
            VoiceOn_.Invoke();
        }
        else
        {
            VoiceOff_.Invoke();
        }
    }
}
