/*
 * Owns the hit-direction flashes and the red low-HP overlay. Start clones the five effect prefabs
 * under this object. PlayHitEffect flashes one direction plus the overlay, and Update keeps the
 * overlay looping while HP is low.
 */
using UnityEngine;

public class HitHintWidget : MonoBehaviour {

    //红血区预制件
    public GameObject RedBloodLayer;

    //受击预制体
    public GameObject HitUp;
    public GameObject HitLeft;
    public GameObject HitDown;
    public GameObject HitRight;


    HitHintEffect HitEffectBloodMask;

    HitHintEffect HitEffectUp;
    HitHintEffect HitEffectLeft;
    HitHintEffect HitEffectDown;
    HitHintEffect HitEffectRight;

    bool bPlayingMask = false;

    ClientDataManager m_data;

    private void Start()
    {
        m_data = ClientDataManager.Instance;
        HitEffectBloodMask = GameObject.Instantiate(RedBloodLayer, transform,false).GetComponent<HitHintEffect>();

        HitEffectUp = GameObject.Instantiate(HitUp, transform,false).GetComponent<HitHintEffect>();
        HitEffectLeft = GameObject.Instantiate(HitLeft, transform, false).GetComponent<HitHintEffect>();
        HitEffectDown = GameObject.Instantiate(HitDown, transform, false).GetComponent<HitHintEffect>();
        HitEffectRight = GameObject.Instantiate(HitRight, transform, false).GetComponent<HitHintEffect>();
    }

    private void Update()
    {
        UpdateBloodMask();
    }

    //播放指定方向受击动画 0 上，1 左 ，2 下 ，3 右 ，受击效果只播一次
    public void PlayHitEffect(int dir)
    {
        // Any other dir plays only the overlay flash, and that flash is ignored while the low-HP
        // loop is running.
        switch (dir)
        {
            case 0:
                HitEffectUp.PlayOnce();
                break;
            case 1:
                HitEffectLeft.PlayOnce();
                break;
            case 2:
                HitEffectDown.PlayOnce();
                break;
            case 3:
                HitEffectRight.PlayOnce();
                break;
        }
        HitEffectBloodMask.PlayOnce();
    }

    public void UpdateBloodMask()
    {
        if (bPlayingMask)
        {
            // The loop keeps running while curHP is above 0 and below 20% of fixHP, and stops
            // otherwise, including at 0 HP or a zero maximum. Example: with fixHP 1000 it starts
            // at a curHP of 199 or below and stops once curHP reaches 200.
            if (m_data.rdata.curHP > 0 && m_data.rdata.fixHP> 0)
            {
                if (m_data.rdata.fixHP * 0.2f > m_data.rdata.curHP)
                {
                    return;
                }
            }
            HitEffectBloodMask.Stop();
            bPlayingMask = false;

        }
        else
        {
            // bPlayingMask stops PlayLoop from restarting the loop on each low-HP frame.
            if (m_data.rdata.curHP > 0 && m_data.rdata.fixHP > 0)
            {
                if (m_data.rdata.fixHP * 0.2f > m_data.rdata.curHP)
                {
                    HitEffectBloodMask.PlayLoop();
                    bPlayingMask = true;
                }
            }
        }
    }
}
