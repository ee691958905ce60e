/*
 * On each enable, shows the shared maskAll overlay, emits 20 particles and, one second later,
 * passes this transform and targetPoint's local position to ToTargetPoints; disabling hides the
 * overlay again.
 */
using System.Collections;
using UnityEngine;

public class MovePointCoin : MonoBehaviour {
    public Transform targetPoint;

    ParticleSystem particle_self;
    // Use this for initialization
    void Awake()
    {
        particle_self = gameObject.GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        SetMask(true);
        particle_self.Emit(20);
        StartCoroutine("MoverPorticle");
    }

    IEnumerator MoverPorticle() {
        yield return new WaitForSeconds(1f);
        ToolFunc.toolInstance.ToTargetPoints(particle_self.transform, targetPoint.localPosition, 1, false);
    }

    private void OnDisable()
    {
        SetMask(false);
    }


    void SetMask(bool tempBool)
    {
        EffectToolFuc.effectToolInstance.maskAll.SetActive(tempBool);
    }
}
