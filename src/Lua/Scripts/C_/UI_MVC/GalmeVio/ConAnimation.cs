/*
 * On Start, a coroutine waits three seconds of scaled time and then destroys this component's
 * GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// 3秒后销毁自身
/// </summary>
public class ConAnimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(destroyAfterDelay());
    }
    IEnumerator destroyAfterDelay()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }

    void Update()
    {
    }
}
