using UnityEngine;

/// <summary>
/// Builds the HUD widgets from the prefabs in Resources/UI, under the MainCanvas. The tab, help,
/// supply and module panels start hidden.
/// </summary>
public class UIWidgetFactory
{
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

    static GameObject Create(string path, Transform parent)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        return Object.Instantiate(prefab, parent, false);
    }

    static GameObject Create(string path)
    {
        return Create(path, Object.FindObjectOfType<MainCanvas>().transform);
    }

    static GameObject CreatePanel(string path)
    {
        GameObject go = Create(path);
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

    public static GameObject CreateSuppyPanel()
    {
        return CreatePanel("UI/SupplyPanel");
    }

    public static GameObject CreateSetModulePanel()
    {
        return CreatePanel("UI/ModulePanel");
    }

    public GameObject CreateOverHeatMask(Transform parent)
    {
        return Create("UI/OverHeatMask", parent);
    }

    public GameObject CreatHitHint(Transform parent)
    {
        return Create("UI/HitHint", parent);
    }

    public GameObject CreateTopWidget()
    {
        return Create("UI/TopWidget");
    }

    public void CreateBaseHP()
    {
        Create("UI/RedBaseHP");
        Create("UI/BlueBaseHP");
    }

    public GameObject CreatMap()
    {
        return Create("UI/Map");
    }

    public GameObject CreatMessageWidget()
    {
        return Create("UI/MessageWidget");
    }

    public GameObject CreatBuffWidget()
    {
        return Create("UI/BuffWidget");
    }

    public GameObject CreatOverLimitWidget()
    {
        return Create("UI/OverLimitHint");
    }

    public GameObject CreatHpWidget()
    {
        return Create("UI/HPWidget");
    }

    public GameObject CreatAirplaneWidget()
    {
        return Create("UI/AirplaneWidget");
    }

    public GameObject CreatDeathWidget()
    {
        return Create("UI/DeathWidget");
    }

    public GameObject CreatShootWidget()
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
