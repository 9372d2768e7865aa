using UnityEngine;

//增益状态栏（由UIWidgetFactory创建，BattlePanel持有）
public class BuffWidget : MonoBehaviour
{
}
