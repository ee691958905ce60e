/*
 * Plays background music and sound effects through a lazily created, scene-persistent pool of
 * AudioSource components on one GameObject. Channel 0 is reserved for looping background music,
 * and channels 1 and up are shared by effects. Clips are loaded by name through AssetManagement on
 * first request and cached in a dictionary, so later requests play at once. Most public controls
 * queue their work onto the main thread through Loom. Two flags gate playback: canPlayMusicEffect
 * blocks effects, and canPlayMusic decides whether music restarts when the app resumes.
 */
using System.Collections.Generic;
using UnityEngine;
using RenreVo.core.AssetManagement;
using valsano.Core;
using System;
using Frankfort.Threading;

public class MusicManager : MonoBehaviour
{
    private static MusicManager _instance;
    /// <summary>
    /// Set by the ad commands in MusicProxy; while it is true, resuming the app does not restart
    /// background music.
    /// </summary>
    public bool isADShowing;
    /// <summary>
    /// 单例
    /// </summary>
    public static MusicManager Instance
    {
        get
        {
            // The first access builds the whole pool: a new GameObject, this component, and
            // NumberOfMusicChannels sources, with the first one kept as the background channel.
            // AddComponent runs Awake at once on the new active object, so it is already marked to
            // survive scene loads when this returns.
            if(_instance == null)
            {
                //当音效管理器不存在的时候，就先创建一个对象
                GameObject g = new GameObject("MusicManager");
                //把这个物体放到摄像机的位置上
                g.transform.position = Camera.main.transform.position;
                _instance = g.AddComponent<MusicManager>();//把这个组件绑定到该物体上

                if(_instance._musicChannels == null)
                {
                    _instance._musicChannels = new List<AudioSource>();
                }
                for(int i = 0; i < _instance.NumberOfMusicChannels; i++)
                {
                    //创建8个AudioSource组件添加到List中
                    _instance._musicChannels.Add(g.AddComponent<AudioSource>());
                }
                _instance._BGMusicCannel = _instance._musicChannels[0];
            }
            return _instance;
        }
    }

    private int defaultNumberMusicChannels = 8;//默认的音乐轨道数量
    private int _numberOfMusicChannels = 8;//当前默认的轨道数量
    /// <summary>
    /// Resizing keeps the list in step with the components: growing adds sources at the end, and
    /// shrinking stops and destroys the tail. Values under 2 are clamped because channel 0 is for
    /// background music and channel 1 is the fallback effect channel. Example: going from 8 to 5
    /// removes index 5 three times, as each removal shifts the next tail source into that index.
    /// </summary>
    public int NumberOfMusicChannels
    {
        set
        {
            if (value < 2)
            {
                Debug.LogError("最低需要两个音道用来播放音乐");
                value = 2;
            }
            if (value > _numberOfMusicChannels)//当改变数量的时候增加音乐的个数
            {
                for (int i = _numberOfMusicChannels; i < value; i++)
                {
                    _instance._musicChannels.Add(gameObject.AddComponent<AudioSource>());
                }
            }
            else if (value < _numberOfMusicChannels)
            {
                for (int i = value; i < _numberOfMusicChannels; i++)
                {
                    _musicChannels[value].Stop();
                    Destroy(_musicChannels[value]);
                    _musicChannels.RemoveAt(value);
                }
            }
            _numberOfMusicChannels = value;
        }
        get
        {
            return _numberOfMusicChannels;
        }
    }
    /// <summary>
    /// Index 0 is background music; every later index is an effect channel.
    /// </summary>
    private List<AudioSource> _musicChannels = new List<AudioSource>();//音乐轨道数量
    private AudioSource _BGMusicCannel;//背景音乐音道
    public AudioSource BGMusicCannel
    {
        get
        {
            return _BGMusicCannel;
        }
    }

    /// <summary>
    /// Cache of loaded clips keyed by the requested name; StopMusic and PlayBGMusic only work with
    /// names already in it.
    /// </summary>
    Dictionary<string, AudioClip> AudioClipDic = new Dictionary<string, AudioClip>();

    public bool canPlayMusic = false;
    public bool canPlayMusicEffect = false;

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }


    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="name">音乐名称</param>
    /// <param name="type">播放音乐的类型</param>
    public void PlayMusic(string name,MusicType type = MusicType.Effect)
    {
        AudioClip clip = null;
        // Shared by both paths below: it runs directly on a cache hit, or from the load callback
        // once the clip arrives.
        Action playAction = () =>
        {
            if (clip)
            {
                switch (type)
                {
                    case MusicType.BGM:
                        //播放背景音乐
                        if (_musicChannels[0].isPlaying)
                        {
                            _musicChannels[0].Stop();
                        }
                        _musicChannels[0].clip = clip;
                        _musicChannels[0].loop = true;//设置循环播放
                        _musicChannels[0].Play();
                        break;
                    case MusicType.Effect:
                        //播放音效
                        if (!canPlayMusicEffect) return;
                      
                        bool isPlayed = false;//播放标记

                        // Takes the first idle effect channel from index 1 up. Example: with 8
                        // channels and 7 effects still sounding, none is idle and the fallback
                        // below interrupts channel 1.
                        for (int i = 1; i < _musicChannels.Count; i++)
                        {
                            if (!_musicChannels[i].isPlaying)
                            {//音效轨道是不播放的话
                                //直接进行音乐播放
                                _musicChannels[i].clip = clip;
                                _musicChannels[i].playOnAwake = false;
                                _musicChannels[i].Play();
                                isPlayed = true;
                                break;
                            }
                        }

                        if (!isPlayed)
                        {//音道都在播放时使用第一个音效音道
                            _musicChannels[1].Stop();
                            AudioSource a = _musicChannels[1];
                        
                            a.clip = clip;
                            a.playOnAwake = false;
                            a.Play();
                        
                        }
                        break;
                }
            }
            else
            {
                Debug.LogError("找不到音乐：name = " + name + ", type = " + type);
            }
        };

        if (AudioClipDic.ContainsKey(name))
        {
            clip = AudioClipDic[name];
            playAction();
        }
        else
        {
            // The callback can run more than once while loading; the not-done calls only log
            // progress. Whatever Get returns is cached, so a name that yields no clip is later
            // reported as missing without another load.
            AssetManagement.LoadAssetAsync("Assets/ks/Resources/Music", (ar) =>
            {
                if (!ar.isDone)
                {
                    Debug.Log("正在加载 " + name + " url=" + ar.URL);
                }
                if (ar.isDone)
                {//加载结束
                    if (string.IsNullOrEmpty(ar.Error))
                    {//没有错误
                        clip =ar.Get<AudioClip>(name);
                        AudioClipDic[name] = clip;

                        playAction();
                    }
                    else
                    {//有错误
                        Debug.LogError("加载 " + name + " 失败：" + ar.Error + " url: " + ar.URL);
                    }
                }
            });
        }
    }

    public  void StopMusic(string name)
    {
        // Acts only if the name is cached, and compares each channel's clip name with it; only the
        // first matching channel is stopped.
        Loom.DispatchToMainThread(() =>
        {
            if (AudioClipDic.ContainsKey(name))
            {
                foreach (AudioSource a in _musicChannels)
                {
                    if (a.clip != null && a.clip.name == name)
                    {
                        a.Stop();
                        break;
                    }
                }
            }
        });
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public  void PlayBGMusic()
    {
        // The background clip must already be cached under this key by an earlier PlayMusic call,
        // or the dictionary indexer throws.
        Loom.DispatchToMainThread(() =>
        {
            //播放背景音乐
            if (_musicChannels[0].isPlaying)
            {
                _musicChannels[0].Stop();
            }
            _musicChannels[0].clip = AudioClipDic["十个亿BGM"];
            _musicChannels[0].loop = true;//设置循环播放
            _musicChannels[0].Play();
            Debug.Log("背景音乐已播放");
        });
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBGMusic()
    {
        Loom.DispatchToMainThread(() =>
        {
            // Clearing the flag keeps OnApplicationPause from restarting music on resume.
            canPlayMusic = false;
            _musicChannels[0].Stop();
            Debug.Log("背景音乐已停止");
        });
    }

    /// <summary>
    /// 停止音效（点击音效）
    /// </summary>
    public void StopMusicEffiect()
    {
        Loom.DispatchToMainThread(() =>
        {
            canPlayMusicEffect = false;
            Debug.Log("音效已关闭");
        });
    }

    /// <summary>
    /// 开启音效（点击音效）
    /// </summary>
    public void PlayMusicEffect()
    {
        Loom.DispatchToMainThread(() =>
        {
            canPlayMusicEffect = true;
            Debug.Log("音效已播放");
        });
    }

    /// <summary>
    /// The flag mutes or unmutes the background channel only; its volume level is not changed.
    /// </summary>
    public void setBgMusicVolume(bool mute)
    {
        Loom.DispatchToMainThread(() =>
        {
            BGMusicCannel.mute = mute;
        });
    }

    void OnApplicationPause(bool pause)
    {
        Debug.Log("Music应用暂停："+pause);
        // Runs on resume only: background music restarts when it is enabled and no ad is showing.
        if (!pause)
        {
            if (!isADShowing)
            {
                if (canPlayMusic)
                {
                    PlayBGMusic();
                }
            }
        }
    }
}
