/*
 * Holds the red and blue alive sprites and the dead sprite for each robot class; TeamateHeadHP
 * children read them in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamatesHP : MonoBehaviour
{
    public Sprite spHeroRedAlive, spHeroBlueAlive, spHeroDead;
    public Sprite spSapperRedAlive, spSapperBlueAlive, spSapperDead;
    public Sprite spInfantryRedAlive, spInfantryBlueAlive, spInfantryDead;

    // Use this for initialization
    void Start()
    {
        
    }

}
