/*
 * Drives the new-feature unlock popup. Awake registers a command handler and makes the close
 * button send the close command. Given a feature number, the handler sets the caption and swaps in
 * that feature's icon sprite. Start asynchronously loads the background, text-backing and title
 * sprites from the unlock texture bundle, then hides the object and re-enables it after a short
 * delay. Every sprite is assigned inside a load callback, so it can appear after the panel is
 * already visible. UpdateData only stores the player info pushed by the mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using valsano.Core;
using UnityEngine.Events;
using RenreVo.core.AssetManagement;

public class UnLockNewFunction : MonoBehaviour
{
    /// <summary>
    /// 解锁商店图片
    /// </summary>
	public GameObject UnLockImg;
    /// <summary>
    /// 解锁商店 文本
    /// </summary>
    public GameObject UnLockText;
    public Button CloseButton;

    private PlayerInfo _playerInfo;
    private void Awake()
    {
        // This is registered in Awake, so the handler exists before Start runs and can receive
        // feature numbers as soon as the object wakes.
        MainCommand.Register("Update_UnLockNewFunction", Update_UnLockNewFunction);
        CloseButton.onClick.AddListener(delegate ()
        {
            // Closing goes through the command bus rather than touching the view. The mediator
            // then runs Close, and its ClosedAction hides the black backdrop.
            MainCommand.Send("Close_UnLockNewFunction");
        });

       
    }
    private void Start()
    {
        // The callback can fire while the load is still in progress, which only logs. The sprite
        // is assigned only when the load is done with an empty error.
        AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                   // The Find path is relative to this panel. If the child is renamed or moved,
                   // Find returns null and the GetComponent call throws.
                   transform.Find("UnLock/Back").GetComponent<Image>().sprite = ar.Get<Sprite>("图层 142");
                }
                else
                {
                    Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                }
            }
        });

        // The same bundle path is requested again for each target image, and each callback fills
        // one child from a differently named sprite.
        AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                   transform.Find("UnLock/Text/TextBack").GetComponent<Image>().sprite = ar.Get<Sprite>("矩形 8");
                }
                else
                {
                    Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                }
            }
        });

        AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
            }
            if (ar.isDone)
            {
                if (string.IsNullOrEmpty(ar.Error))
                {
                    transform.Find("UnLock/Title").GetComponent<Image>().sprite = ar.Get<Sprite>("解锁新功能");
                }
                else
                {
                    Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                }
            }
        });

        AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
        {
          
        });
        AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/通用", (ar) =>
        {
           
        });

        // Deactivating inside Start does not stop the rest of Start. Main.Instance.Delay turns the
        // panel back on after 0.01 seconds, which runs OnEnable on its components again.
        gameObject.SetActive(false);
        Main.Instance.Delay(0.01f, () =>
        {
            gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Num arrives as a boxed object, and the cast unboxes it, so it must be a boxed int. A long or
    /// a string throws InvalidCastException. Only 1, 3, 4 and 5 are handled, and any other number
    /// leaves the panel unchanged. For example, sending 4 sets the caption to 已解锁度假村 at once and
    /// shows sprite "4" once the bundle load finishes.
    /// </summary>
    public void Update_UnLockNewFunction(object Num)
    {
        
        switch ((int)Num)
        {
            case 3:
                // The caption changes immediately, while the matching icon arrives only in the
                // later callback, so the previous icon can show briefly.
                UnLockText.transform.GetComponent<Text>().text = "已解锁峰会";
                AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                          // The sprite name inside the bundle matches the case number.
                          UnLockImg.transform.GetComponent<Image>().sprite = ar.Get<Sprite>("3");
                        }
                        else
                        {
                            Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                        }
                    }
                });
                print("更换图片文本");
                break;
            case 1:
                UnLockText.transform.GetComponent<Text>().text = "已解锁娱乐业";
                AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            UnLockImg.transform.GetComponent<Image>().sprite = ar.Get<Sprite>("1");
                        }
                        else
                        {
                            Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                        }
                    }
                });
                print("更换图片文本");
                break;
            case 4:
                UnLockText.transform.GetComponent<Text>().text = "已解锁度假村";
                AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            UnLockImg.transform.GetComponent<Image>().sprite = ar.Get<Sprite>("4");
                        }
                        else
                        {
                            Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                        }
                    }
                });
                print("更换图片文本");
                break;
            case 5:
                UnLockText.transform.GetComponent<Text>().text = "已解锁败家天团";
                AssetManagement.LoadAssetAsync(@"Assets/Resources/Textures/解锁", (ar) =>
                {
                    if (!ar.isDone)
                    {
                        Debug.Log("正在加载 Assets/Resources/Textures/解锁 url=" + ar.URL);
                    }
                    if (ar.isDone)
                    {
                        if (string.IsNullOrEmpty(ar.Error))
                        {
                            UnLockImg.transform.GetComponent<Image>().sprite = ar.Get<Sprite>("5");
                        }
                        else
                        {
                            Debug.LogError("加载 Assets/Resources/Textures/解锁 失败：" + ar.Error + " url: " + ar.URL);

                        }
                    }
                });
                // Unlike the other cases, this one logs nothing after starting the load.
                break;
        }
    }

    /// <summary>
    /// The mediator calls this with whatever it last cached, which can be null before any player
    /// update.
    /// </summary>
    public void UpdateData(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
    }

}
