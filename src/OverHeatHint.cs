using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only sets the localized overheat caption. Visibility is driven by ShootWidget.
/// </summary>
public class OverHeatHint : MonoBehaviour {

    [TranslateText]
    public UILabel textOverheat;

    void Start () {
        textOverheat.text = LanguageManager.GetString("热量超限");
    }

}
