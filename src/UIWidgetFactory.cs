/*
 * Clones HUD prefabs from Resources and parents them to the scene's MainCanvas unless a parent is
 * given. The four panel creators are static and return their clone hidden. The other widgets come
 * from instance methods reached through Instance. Nothing is cached, so each call adds another
 * object.
 */
using UnityEngine;

/// <summary>
/// Builds the HUD widgets from the prefabs in Resources/UI, under the MainCanvas. The tab, help,
/// supply and module panels start hidden.
/// </summary>
public class UIWidgetFactory
{
    /// <summary>
    /// Created on first use of Instance and never reset here.
    /// </summary>
    private static UIWidgetFactory m_ins;

    public static UIWidgetFactory Instance
    {
        get
        {
            if (m_ins == null)
            {
                m_ins = new UIWidgetFactory();
            }
            return m_ins;
        }
    }

    /// <summary>
    /// The prefab is loaded on every call. Passing false for worldPositionStays keeps the prefab's
    /// local position, rotation and scale under the parent.
    /// </summary>
    static GameObject Create(string path, Transform parent)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        return Object.Instantiate(prefab, parent, false);
    }

    static GameObject Create(string path)
    {
        // The MainCanvas is looked up on each call; without an active one in the scene, reading
        // .transform throws.
        return Create(path, Object.FindObjectOfType<MainCanvas>().transform);
    }

    static GameObject CreatePanel(string path)
    {
        GameObject go = Create(path);
        // The panel is hidden only after Instantiate, so its Awake and OnEnable have already run
        // once.
        go.SetActive(false);
        return go;
    }

    public static GameObject CreateTabPanel()
    {
        return CreatePanel("UI/TabPanel");
    }

    public static GameObject CreateHelpPanel()
    {
        return CreatePanel("UI/HelpPanel");
    }

    public static GameObject CreateSupplyPanel()
    {
        return CreatePanel("UI/SupplyPanel");
    }

    public static GameObject CreateSetModulePanel()
    {
        return CreatePanel("UI/ModulePanel");
    }

    /// <summary>
    /// Parented to the given transform instead of the canvas.
    /// </summary>
    public GameObject CreateOverHeatMask(Transform parent)
    {
        return Create("UI/OverHeatMask", parent);
    }

    public GameObject CreateHitHint(Transform parent)
    {
        return Create("UI/HitHint", parent);
    }

    public GameObject CreateTopWidget()
    {
        return Create("UI/TopWidget");
    }

    public void CreateBaseHP()
    {
        // Both team bars go on the canvas, and neither object is returned.
        Create("UI/RedBaseHP");
        Create("UI/BlueBaseHP");
    }

    public GameObject CreateMap()
    {
        return Create("UI/Map");
    }

    public GameObject CreateMessageWidget()
    {
        return Create("UI/MessageWidget");
    }

    public GameObject CreateBuffWidget()
    {
        return Create("UI/BuffWidget");
    }

    public GameObject CreateOverLimitWidget()
    {
        return Create("UI/OverLimitHint");
    }

    public GameObject CreateHpWidget()
    {
        return Create("UI/HPWidget");
    }

    public GameObject CreateAirplaneWidget()
    {
        return Create("UI/AirplaneWidget");
    }

    public GameObject CreateDeathWidget()
    {
        return Create("UI/DeathWidget");
    }

    public GameObject CreateShootWidget()
    {
        return Create("UI/ShootWidget");
    }

    public GameObject CreateIdentifierWidget()
    {
        return Create("UI/RobotIdentifierWidget");
    }

    public GameObject CreateStatusLight()
    {
        return Create("UI/StatusLight");
    }
}
