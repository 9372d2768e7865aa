using UnityEngine;

/// <summary>
/// Root of the client UI. While gmGroundEntity is set, BattlePanel's panel hotkeys are ignored.
/// </summary>
public class MainCanvas : MonoBehaviour
{
    public GameObject gmGroundEntity;
}
