using UnityEngine;

//热量遮罩（由UIWidgetFactory创建在热量层，BattlePanel持有）
public class OverHeatMask : MonoBehaviour
{
}
