/*
 * On each enable, emits 20 particles from particle_self and waits one second. It then tweens
 * particle_self over one second to TargetObject's localPosition value, and destroys the whole
 * panel object when the tween completes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加钱特效
/// </summary>
public class AddMoneyEffectPanel : MonoBehaviour
{
    public GameObject AddMoneyParticle;  
    public GameObject TargetObject;
    public ParticleSystem particle_self;

    void OnEnable()
    {
    
        particle_self.Emit(20);
        StartCoroutine(MoverPorticle());
        Debug.Log("加载效果 OnEnable");
    }

    IEnumerator MoverPorticle()
    {
        yield return new WaitForSeconds(1);

        particle_self.transform.DOLocalMove(TargetObject.transform.localPosition, 1f).OnComplete(() =>
        {
            DestroyImmediate(this.gameObject);
        });
    }


    public void UpdateData(Vector3 p)
    {
        // Moves AddMoneyParticle in anchored UI space; particle_self is not touched here.
        AddMoneyParticle.GetComponent<RectTransform>().anchoredPosition = p;
    }   
}
