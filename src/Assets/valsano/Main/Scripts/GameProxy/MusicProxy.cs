/*
 * Connects named game commands to MusicManager. Init must run before commands arrive: it registers
 * MainCommand handlers so that each effect command plays the clip of the same name, the two ad
 * commands toggle the manager's ad flag, and player info updates switch music and effects on or
 * off. Playback requests are queued onto the main thread before they reach the manager. Two local
 * flags hold the last applied settings, so an update acts only when a setting actually changes.
 */
using valsano.Core;
using Frankfort.Threading;
public class MusicProxy : BaseMediator
{
    private static MusicProxy _instance;
    private MusicManager _musicManager;
    private bool canPlayMusic = false;
    private bool canPlayMusicEffect = false;

    private PlayerInfo _playerInfo;

    public static MusicProxy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MusicProxy();
            }
            return _instance;
        }
    }

    public override void Init()
    {
        base.Init();

        // Reading Instance here creates the manager and its channel pool if they do not exist yet.
        _musicManager = MusicManager.Instance;



        System.Action<object> updataDataAct = new System.Action<object>(updataData);
        MainCommand.Register("PlayerInfo_Update", updataDataAct);


        MainCommand.Register("取消", () =>
        {
            play("取消", MusicType.Effect);
        });
        MainCommand.Register("buildMusic", () =>
        {
            play("buildMusic", MusicType.Effect);
        });
        MainCommand.Register("投币", () =>
        {
            play("投币", MusicType.Effect);
        });
        MainCommand.Register("点击音效2", () =>
        {
            play("点击音效2", MusicType.Effect);
        });
        MainCommand.Register("确定", () =>
        {
            play("确定", MusicType.Effect);
        });
        MainCommand.Register("金币音效", () =>
        {
            play("金币音效", MusicType.Effect);
        });
        MainCommand.Register("ADS_PlayVideoOnShow", () =>
        {
            _musicManager.isADShowing = true;
        });
        MainCommand.Register("ADS_PlayVideoOnAdClose", () =>
        {
            _musicManager.isADShowing = false;

        });

        MainCommand.Register("养猪场", () =>
        {
            play("养猪场", MusicType.Effect);
        });
        MainCommand.Register("制冷", () =>
        {
            play("制冷", MusicType.Effect);
        });
        MainCommand.Register("动物园", () =>
        {
            play("动物园", MusicType.Effect);
        });

        MainCommand.Register("垃圾股", () =>
        {
            play("垃圾股", MusicType.Effect);
        });
        MainCommand.Register("沙漠", () =>
        {
            play("沙漠", MusicType.Effect);
        });
        MainCommand.Register("火锅", () =>
        {
            play("火锅", MusicType.Effect);
        });

        MainCommand.Register("理发店", () =>
        {
            play("理发店", MusicType.Effect);
        });
        MainCommand.Register("电影院", () =>
        {
            play("电影院", MusicType.Effect);
        });
        MainCommand.Register("香水", () =>
        {
            play("香水", MusicType.Effect);
        });
        MainCommand.Register("高尔夫", () =>
        {
            play("高尔夫", MusicType.Effect);
        });




    }


    /// <summary>
    /// Every effect command and the background start in updataData pass through here, so the
    /// manager is called on the main thread.
    /// </summary>
    void play(string name,MusicType type = MusicType.Effect)
    {
        //在主线程播放音乐
        Loom.DispatchToMainThread(() =>
        {
            _musicManager.PlayMusic(name, type);
        });
    }

    /// <summary>
    /// The payload must be a PlayerInfo; any other object becomes null and the field reads below
    /// throw. Each setting is edge-triggered: for example, two updates in a row with canPlayMusic
    /// true start the background music once, and a later update with it false clears both flags and
    /// stops the music.
    /// </summary>
    private void updataData(object playerInfo)
    {
        this._playerInfo = playerInfo as PlayerInfo;

        if (_playerInfo.canPlayMusic && !canPlayMusic)
        {
            canPlayMusic = true;
            _musicManager.canPlayMusic = true;
            play("十个亿BGM", MusicType.BGM);
            UnityEngine.Debug.Log("背景音乐已播放");
        }
        if (!_playerInfo.canPlayMusic && canPlayMusic)
        {
            canPlayMusic = false;
            _musicManager.canPlayMusic = false;
            _musicManager.StopBGMusic();
        }

        if (_playerInfo.canPlayMusicEffect && !canPlayMusicEffect)
        {
            canPlayMusicEffect = true;
            _musicManager.PlayMusicEffect();
        }
        if (!_playerInfo.canPlayMusicEffect && canPlayMusicEffect)
        {
            canPlayMusicEffect = false;
            _musicManager.StopMusicEffiect();
        }
    }
     
}
