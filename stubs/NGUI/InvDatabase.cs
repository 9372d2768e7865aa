// Stand-in for NGUI's inventory sample InvDatabase: a list of item kinds on a scene object. Every enabled
// database is listed in InvDatabase.list, in the order they were enabled.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    private static List<InvDatabase> s_databases = new List<InvDatabase>();

    public static InvDatabase[] list
    {
        get { return s_databases.ToArray(); }
    }

    void OnEnable()
    {
        s_databases.Add(this);
    }

    void OnDisable()
    {
        s_databases.Remove(this);
    }

    // The item kind with this id from any enabled database, or null.
    public static InvBaseItem FindByID(int id)
    {
        return s_databases.SelectMany(d => d.items).FirstOrDefault(i => i.id == id);
    }
}
