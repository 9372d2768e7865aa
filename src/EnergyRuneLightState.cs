/*
 * Drives the shader "_State" float on three arm renderers from one numeric state, so a single call
 * restyles the whole light strip. Start resets all three to 0 and caches their materials, and
 * SetState then writes a per-arm combination.
 */
using UnityEngine;

public class EnergyRuneLightState : MonoBehaviour
{
    [Header("灯条")]
    public MeshRenderer mHeadArmMeshRender;
    private Material mHeadArmMaterial;
    public MeshRenderer mMidArmMeshRender;
    private Material mMidArmMaterial;
    public MeshRenderer mArmMeshRender;
    private Material mArmMaterial;

    // Use this for initialization
    void Start()
    {
        mHeadArmMeshRender.material.SetFloat("_State",0f);
        mMidArmMeshRender.material.SetFloat("_State",0f);
        mArmMeshRender.material.SetFloat("_State",0f);

        // Reading .material above gave each renderer its own material instance, so sharedMaterial
        // now returns that instance and later writes affect only this object.
        mHeadArmMaterial = mHeadArmMeshRender.sharedMaterial;
        mMidArmMaterial = mMidArmMeshRender.sharedMaterial;
        mArmMaterial = mArmMeshRender.sharedMaterial;
        
    }

    public void SetState(int state)
    {
        Debug.Log("Rune SetState:"+state);
        // Before Start has run, the cached materials are null and the call is ignored.
        if (mHeadArmMaterial == null || mMidArmMaterial == null || mArmMaterial == null)
        {
            return;
        }

        // State 1 gives head 1, middle 2 and arm 0. State 2 sets all three to 1. Any other value,
        // including 0, resets all to 0.
        if (state == 1)
        {
            mHeadArmMaterial.SetFloat("_State", 1f);
            mMidArmMaterial.SetFloat("_State", 2f);
            mArmMaterial.SetFloat("_State", 0f);
        }
        else if(state == 2)
        {
            mHeadArmMaterial.SetFloat("_State", 1f);
            mMidArmMaterial.SetFloat("_State", 1f);
            mArmMaterial.SetFloat("_State", 1f);
        }
        else
        {
            mHeadArmMaterial.SetFloat("_State", 0f);
            mMidArmMaterial.SetFloat("_State", 0f);
            mArmMaterial.SetFloat("_State", 0f);
        }
    }
}
