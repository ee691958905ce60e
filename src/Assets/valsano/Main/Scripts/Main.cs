/*
 * Runs the startup chain and provides coroutine-based scheduling: repeating timers grouped by
 * interval, one-shot delays, and end-of-frame callbacks. It also turns application quit, pause and
 * resume into MainCommand messages and saves player data when destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Main : MonoBehaviour
{
    public PlayerInfo PlayerInfo=new PlayerInfo();

    private static Main _instance;

    public static Main Instance
    {
        get { return Main._instance; }
    }

    /// <summary>
    /// Steps run strictly in order, each waiting for the previous callback: player info, then a
    /// frame-end wait, then the UI, then another wait before completed. Instance is already set
    /// because AddComponent runs Awake immediately.
    /// </summary>
    public void StartInit(System.Action completed)
    {
        PlayerInfoProxy.Instance.Init(() =>
        {
            Instance.NextFrameRunAction(() =>
            {
                MainUI.Instance.Init(() =>
                {
                    Instance.NextFrameRunAction(() =>
                    {
                        completed();
                    });
                });
            });
        });
    }

    /// <summary>
    /// 计数定时器
    /// </summary>
    private Dictionary<float, Coroutine> timersDic = new Dictionary<float, Coroutine>();
    private Dictionary<float, List<Action>> timerActionsDic = new Dictionary<float, List<Action>>();

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// One coroutine per distinct interval; later actions with the same interval join its list, and
    /// an action already in it is ignored. Keys match exactly, so 1f and 1.0001f start separate
    /// timers. Example: AddTimer(2, A) then AddTimer(2, B) runs A then B every 2 real seconds.
    /// </summary>
    public void AddTimer(float time, Action action)
    {
        if (!timersDic.ContainsKey(time))
        {
            var l = new List<Action>();
            l.Add(action);
            timerActionsDic[time] = l;
            timersDic[time] = StartCoroutine(timer(time));
        }
        else if (timerActionsDic.ContainsKey(time) && !timerActionsDic[time].Contains(action))
        {
            timerActionsDic[time].Add(action);
        }
    }

    IEnumerator timer(float time)
    {
        yield return new WaitForSecondsRealtime(time);
        if (timerActionsDic.ContainsKey(time))
        {
            var l = new List<int>();//为空的对象序号
            var l1 = timerActionsDic[time];
            for (int i = 0; i < l1.Count; i++)
            {
                var a = timerActionsDic[time][i];
                if (a != null) a();
                else l.Add(i);
            }
            if (l.Count > 0)
            {
                l.ForEach((i) =>
                {
                    l1.RemoveAt(i);
                });
            }
        }
        // Restarts itself, so the timer repeats for as long as this component runs.
        StartCoroutine(timer(time));
    }


    public void Delay(float time, Action action)
    {
        if(action==null) return;
        StartCoroutine(delay(time, action));
    }

    /// <summary>
    /// Unlike the timers, this wait uses scaled time, so a time scale of 0 holds the action back.
    /// </summary>
    IEnumerator delay(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    public void NextFrameRunAction(Action action)
    {
        StartCoroutine(nextFrameRunAction(action));
    }

    /// <summary>
    /// Resumes at the end of the current frame, after rendering, rather than at the start of the
    /// next one.
    /// </summary>
    IEnumerator nextFrameRunAction(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }
    void Update()
    {
    }

   

    private void OnApplicationQuit()
    {
        valsano.Core.MainCommand.Send("OffLineMoneyPanel_SetOffLineTime");
        valsano.Core.MainCommand.Send("ApplicationQuit");
    }

    void OnApplicationPause(bool pause)
    {
        Debug.Log("游戏暂停："+PlayerInfo.pause);
        if (!pause)
        {
            valsano.Core.MainCommand.Send("pause");
            valsano.Core.MainCommand.Send("ApplicationEnterForeground");
        }
        else
        {
            valsano.Core.MainCommand.Send("ApplicationEnterBackground");
            valsano.Core.MainCommand.Send("OffLineMoneyPanel_SetOffLineTime");
            
        }
    }

    private void OnDestroy()
    {
        PlayerInfoProxy.Instance.SavePlayData();
        Debug.Log("OnDestroy 玩家数据保存");
    }
}
