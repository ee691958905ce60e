/*
 * Manages one UI panel's lifecycle. Init gets the prefab synchronously from Resources, or Load
 * gets it from an asset bundle. Open then instantiates it once under a chosen parent and plays an
 * entry tween. Close plays the exit tween and hides the panel, and Destroy drops the instance so
 * the next Open builds a new one. All mediators share the static Canvas root, while each keeps its
 * own prefab, live instance and optional parent. Init or Load must set UIPrefab before Open or
 * OpenNew instantiates it.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using RenreVo.core.AssetManagement;

namespace valsano.Core
{
    public class BaseMediator
    {
        private static BaseMediator _instance;
        private static object _instance_lock_obj = new object();
        private static bool isFirst = true;
        /// <summary>
        /// Shared by every mediator; the constructor searches for the Canvas again only when no
        /// root is held or the held one has been destroyed.
        /// </summary>
        protected static GameObject UIRoot;
        /// <summary>
        /// Optional per-mediator parent; when set, Open and OpenNew place new instances under it
        /// instead of UIRoot.
        /// </summary>
        protected GameObject UIRootSelf;
        protected GameObject UIPrefab;
        /// <summary>
        /// The live panel instance; Open reuses it while it is non-null, and Destroy clears it so
        /// the next Open instantiates again.
        /// </summary>
        protected GameObject CurrentUI;
        public string ResName;
        /// <summary>
        /// Invoked by Close after the panel is hidden, either at the end of the exit tween or at
        /// once when no effect is set.
        /// </summary>
        protected Action ClosedAction;
        protected enum DisplayEffect
        {
            None,
            Scale,
            ExpandHorizontally,
        }

        protected DisplayEffect Effect = DisplayEffect.Scale;
        protected float EffectTime = 0.2f;                          //UI动画时间
        /// <summary>
        /// Starting scale for the Scale effect; Open jumps to it and tweens to one, e.g. from 0.7
        /// to 1 over 0.2 s.
        /// </summary>
        protected Vector3 ScaleStartValue = new Vector3(0.7f, 0.7f, 0.7f);
        protected BaseMediator()
        {
            if (UIRoot == null)
	    		{
                UIRoot = GameObject.Find ("Canvas");
            }
		    	if(UIRoot == null)
		    	{
			    	Debug.LogError("无法找到默认的UI界面根节点：Canvas");
		    	}
        }
        /// <summary>
        /// Lazily creates a plain BaseMediator under a lock; the field and the returned type are
        /// the base class, so every caller gets that same base instance.
        /// </summary>
        public static BaseMediator Instance
        {
            get
            {
                lock (_instance_lock_obj)
                {
                    if (_instance == null)
                    {
                        _instance = new BaseMediator();
                    }
                }
                return _instance;
            }
        }
        public virtual void Init()
        {
        }
        
        /// <summary>
        /// Loads the prefab synchronously from Resources/Prefabs/UI/ plus uiPrefabName; a currentUI
        /// passed here is reused by Open instead of instantiating, and parent overrides UIRoot.
        /// </summary>
        public virtual void Init(string uiPrefabName,GameObject currentUI= null,GameObject parent = null)
        {
            ResName = uiPrefabName;
		    	UIPrefab = Resources.Load("Prefabs/UI/"+uiPrefabName, typeof(GameObject)) as GameObject;
		    	CurrentUI = currentUI;
            UIRootSelf = parent;
        }
        
        /// <summary>
        /// Loads the UI prefab bundle asynchronously and picks the asset named ResName, so ResName
        /// must already be set. completed is called once the request is done, whether it failed or
        /// succeeded; on failure UIPrefab keeps its earlier value.
        /// </summary>
        public virtual void Load(System.Action completed)
        {
            AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI",(ar) => {
            if (ar.isDone)
            {
                if (!string.IsNullOrEmpty(ar.Error))
                {
                    // 报错了
                    Debug.LogError("加载 " + ResName + " 失败：" + ar.Error + " url: " + ar.URL);
                    //通知界面加载失败了
                    completed();
                }
                else
                {
                    // 加载成功
                    UIPrefab = ar.Get<GameObject>(ResName);

                    completed();
                }
            }
            else
            {
                // 正在加载
                Debug.Log("正在加载 " + ResName + " url=" + ar.URL);
            }
        });
        }
        /// <summary>
        /// Gathers the texture, panel and prefab bundle paths and hands them all to
        /// AssetManagement.LoadDepedencies, which reports back through action.
        /// </summary>
        public static void loadSceneDepedencies(Action<bool, float, string> action)
        {
            List<string> loadStr = new List<string>();
            loadStr.Add("Assets/Resources/Textures/00-通用");
            loadStr.Add("Assets/Resources/Textures/01-大厅");
            loadStr.Add("Assets/Resources/Textures/FlyMoney");
            loadStr.Add("Assets/Resources/Textures/主界面");
            loadStr.Add("Assets/Resources/Textures/目标/目标提示");
            loadStr.Add("Assets/Resources/Textures/SuccessEffort/图标");
            loadStr.Add("Assets/Resources/Textures/Travel");
            loadStr.Add("Assets/Resources/Textures/度假村和新店开张通用");
            loadStr.Add("Assets/ks/Resources/Texture/引导过场");
            loadStr.Add("Assets/ks/Resources/Texture/引导过场/开场");
            loadStr.Add("Assets/ks/Resources/Texture/Tutorial/TalkImage");
            loadStr.Add("Assets/Resources/Textures/娱乐业直播大赛拍电影通用");
            loadStr.Add("Assets/Resources/Textures/MakeFilms");
            loadStr.Add("Assets/Resources/Textures/拍电影");
            loadStr.Add("Assets/Resources/Textures/解锁");
            loadStr.Add("Assets/Resources/Textures/通用");
            loadStr.Add("Assets/Resources/Textures/随机事件");
            loadStr.Add("Assets/Resources/Textures/随机事件/事件图");
            loadStr.Add("Assets/Resources/Textures/败家天团/人物");
            // Adds MakeFilms/2 through MakeFilms/6, five entries.
            for (int i = 2; i < 7; i++)
            {
                loadStr.Add("Assets/Resources/Textures/MakeFilms/" + i);
            }
            loadStr.Add("Assets/Resources/Textures/直播大赛");
            loadStr.Add("Assets/Resources/Textures/直播大赛/直播火箭满仓提示");
            loadStr.Add("Assets/Resources/Textures/直播大赛/直播比赛界面");
            loadStr.Add("Assets/ks/UI/MaskPanel");
            loadStr.Add("Assets/ks/Resources/Prefabs/UI");
            AssetManagement.LoadDepedencies(loadStr.ToArray(), action);
        }

        public virtual void Open()
        {
            if (CurrentUI != null)
            {
                CurrentUI.SetActive(true);
            }
            else
            {
                if (UIRootSelf)
                {
                    CurrentUI = GameObject.Instantiate(UIPrefab, UIRootSelf.transform) as GameObject;
                }
                else
                {
                    CurrentUI = GameObject.Instantiate(UIPrefab, UIRoot.transform) as GameObject;
                }
                CurrentUI.SetActive(true);
            }
            // Both effects expect the panel root to have a RectTransform.
            var rect_tran = CurrentUI.GetComponent<RectTransform>();
            switch (Effect)
            {
                case DisplayEffect.Scale:
                    rect_tran.localScale = ScaleStartValue;
                    rect_tran.DOScale(Vector3.one, EffectTime);
                    break;
                case DisplayEffect.ExpandHorizontally:
                    int screen_height = Screen.height;
                    // Example: with Screen.height 1920, both offsets' y become -1920, which pushes
                    // the rect a full screen down while keeping its height. The tween then moves
                    // it back to local position zero, so it slides in from below.
                    rect_tran.offsetMin = new Vector2(rect_tran.offsetMin.x, -screen_height);
                    rect_tran.offsetMax = new Vector2(rect_tran.offsetMax.x, -screen_height);
                    rect_tran.DOLocalMove(Vector3.zero, EffectTime, false);
                    break;
            }
        }

        /// <summary>
        /// Instantiates an extra copy under the same parent rule as Open, without storing it in
        /// CurrentUI or playing any effect; the caller owns the returned object.
        /// </summary>
        public virtual GameObject OpenNew()
        {
            if (UIRootSelf)
            {
                return GameObject.Instantiate(UIPrefab, UIRootSelf.transform) as GameObject;
            }
            else
            {
                return GameObject.Instantiate(UIPrefab, UIRoot.transform) as GameObject;
            }
        }
        public virtual void Close(bool hideui = true)
        {
            // Closing when nothing has been opened does nothing.
            if (CurrentUI == null) {
                return;
            }
            var rect_tran = CurrentUI.GetComponent<RectTransform>();
            // Captured before the tween so the completion callback can restore the rect's height.
            var height=rect_tran.rect.height;
            switch (Effect)
            {
                case DisplayEffect.Scale:
                    // Exit tweens take half of EffectTime, e.g. 0.1 s for the default 0.2 s; with
                    // hideui false the panel stays active after the animation.
                    rect_tran.DOScale(Vector3.zero, EffectTime / 2).onComplete = () =>
                    {
                        if (hideui == true)
                        {
                            CurrentUI.SetActive(false);
                        }
                        rect_tran.sizeDelta = new Vector2(rect_tran.sizeDelta.x,height);
                        if (ClosedAction != null) ClosedAction();//如果有关闭回调
                        // Resetting the scale to one leaves the object full size if it is shown
                        // again without a fresh Open.
                        rect_tran.localScale = Vector3.one;
                    };
                    break;
                case DisplayEffect.ExpandHorizontally:
                     height = Screen.height;
                    rect_tran.DOLocalMove(new Vector3(0, -height, 0), EffectTime / 2, false).onComplete = () =>
                    {
                        if (hideui == true)
                        {
                            CurrentUI.SetActive(false);
                        }
                        if (ClosedAction != null) ClosedAction();//如果有关闭回调
                    };
                    break;
                // DisplayEffect.None: hides the panel and runs the callback synchronously.
                default:
                    if (hideui == true)
                    {
                        CurrentUI.SetActive(false);
                    }
                    if (ClosedAction != null) ClosedAction();//如果有关闭回调
                    break;
            }
            // Logs immediately, before any exit tween has finished.
            Debug.Log(CurrentUI.name+"界面关闭");
        }
        //销毁
        public virtual void Destroy()
        {
            GameObject.Destroy(CurrentUI);
            CurrentUI = null;
        }

        public virtual void Update()
        {

        }

        /// <summary>
        /// 释放AB资源
        /// </summary>
        public virtual void Clear(string[] abStr, params GameObject[] gameObjects )
        {
            // Unloads every listed bundle first, then destroys each object; null entries in
            // gameObjects are skipped.
            foreach (var item in abStr)
            {
                AssetManagement.Unload(item);
            }
            foreach (var item in gameObjects)
            {
                if (item!=null)
                {
                    GameObject.Destroy(item);
                }
            }
            Debug.Log("清理 "+ ResName+ " 完毕！");
        }
    }
}
