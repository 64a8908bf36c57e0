/*
 * Shows the saved coin count in a Text and keeps it current through MoneyChange while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text text;

    void OnMoneyChange(int targetValue)
    {
        text.text = targetValue.ToString();
    }

    private void OnEnable()
    {
        var save = SingleMono<GameManager>.Instance.saveData;
        // Shows the current value at once, because the event fires only on later changes.
        OnMoneyChange(save.Money);
        save.MoneyChange += OnMoneyChange;
    }
    private void OnDisable()
    {
        var save = SingleMono<GameManager>.Instance.saveData;
        // Unsubscribes so that a disabled or destroyed display is no longer called.
        save.MoneyChange -= OnMoneyChange;
    }
}
