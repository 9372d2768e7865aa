/*
 * Holds two GameObject references, Line and FXef, assigned in the Inspector.
 */
using UnityEngine;

public class XLine : MonoBehaviour
{
    public GameObject Line;
    public GameObject FXef;

    void Update()
    {


    }
}
