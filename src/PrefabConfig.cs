/*
 * Loads the bullet prefab from Resources once, in the private constructor run on the first
 * Instance read, and keeps it in prefBullet for every later caller.
 */
using UnityEngine;

public class PrefabConfig
{
    private static PrefabConfig instance;
    #region 资源路径
    private const string prefPath_Bullet = "prefabBulletGen1";
    #endregion
    #region 预制体 
    public GameObject prefBullet;
    #endregion

    //初始化，加载预制
    private PrefabConfig()
    {
        prefBullet = Resources.Load<GameObject>(prefPath_Bullet);  
    }
    public static PrefabConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PrefabConfig();
            }
            return instance;
        }
    }
}
