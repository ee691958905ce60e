/*
 * Drives a daily-task window. Start wires the buttons to MainCommand messages, and outside callers
 * push data in through the public update methods. The login button plays a video ad through
 * ADS_PlayVideo. Only when the ad completes does it swap to the disabled button, send the noon or
 * evening claim message and report CanGet. TaskPanelUpdataList reuses or clones list items and
 * sorts them into claimed, claimable and pending groups, then reorders and trims them.
 * TaskPanelUpdatePlayInfo should run before the list update, because every item receives
 * _playerInfo.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using valsano;
using valsano.Core;

public class TaskPanel : MonoBehaviour
{
    public Button CloseButton;
    public Text LoginTitleText;
    public Text LoginTimeText;
    public Button LoginButton;
    public Button CantLoginButton;
	public GridLayoutGroup GridLayoutGroup;
    public Button TaskButton;
    public Button BaijiazhiluButton;
    public Image BaijiazhiluButtonRedPointImage;
    public BaijiaRoadPanelData BaijiaRoadPanelData;
    public const string NoonTaskName = "午间登录";
    public const string NoonTaskTime = "07:00-14:00";
    public const string EveningTaskName = "晚间登录";
    public const string EveningTaskTime = "17:00-24:00";
    /// <summary>
    /// True when at least one item in the latest list update reported CanGet; each
    /// TaskPanelUpdataList call recomputes it, and a completed login claim forwards it.
    /// </summary>
    public bool CanGet;
     public Image IcoImage;
     public Image NameImage;
     public Image DiddlePanelImage;
     public Image BoxImage;

     public Image DataImage;
     
	private PlayerInfo _playerInfo;
	
	private void Start() {
        CloseButton.onClick.AddListener(() =>
        {
            MainCommand.Send("TaskPanel_Close");
            MainCommand.Send("取消");
        });
        CantLoginButton.onClick.AddListener(() =>{
            MainCommand.Send("取消");
        });
        LoginButton.onClick.AddListener(() =>{
            string tipp = string.Empty;
            // Any title other than NoonTaskName is treated as the evening task.
            if(LoginTitleText.text == NoonTaskName)
            {
                tipp = "午间登录领取";
            }
            else
            {
                tipp = "晚间登录领取";
            }
            ADSData _data = new ADSData();
            _data.ads_type = "视频";
            _data.ads_position_type = "每日任务";
            _data.ads_position = tipp;
            // Runs only after the ad finishes, and it reads the title again here, so a
            // TaskPanelUpdateLoginData call during playback changes which claim message is sent.
            _data.ads_completedAction = () =>{
                LoginButton.gameObject.SetActive(false);
                CantLoginButton.gameObject.SetActive(true);
                if(LoginTitleText.text == NoonTaskName)
                {
                    MainCommand.Send("TaskPanel_LoginTaskButton_Clicked_NoonTask");
                }
                else
                {
                    MainCommand.Send("TaskPanel_LoginTaskButton_Clicked_EveningTask");
                }
                JuLiangSDK.gt_get_coins("黑卡",LoginTitleText.text,10);
                // Sends the value left by the last list update; it is not recomputed here.
                MainCommand.Send("TaskPanel_CanGet",CanGet);
                MainCommand.Send("AddMoneyEffectPanel_Open",LoginButton.GetComponent<RectTransform>().anchoredPosition);
                MainCommand.Send("金币音效");
                 };
            JuLiangSDK.gt_ad_button_click(_data.ads_type,_data.ads_position_type,_data.ads_position);
            MainCommand.Send("ADS_PlayVideo",_data);
        });
        BaijiazhiluButton.onClick.AddListener(()=>{
            MainCommand.Send("BaijiaRoadPanel_Open");
            MainCommand.Send("确定");
        });
        // Deferred by one frame, so receivers of this message run after Start has returned and all
        // listeners are attached.
        Main.Instance.NextFrameRunAction(() => {  MainCommand.Send("TaskPanel_Opened"); });
	}
	
	public void TaskPanelUpdatePlayInfo(PlayerInfo playerInfo)
    {
		this._playerInfo = playerInfo;
    }
    public void TaskPanelUpdateLoginData(string loginTile, string loginTime,string logtext,bool loginButtonEnabled)
    {
        LoginTitleText.text = loginTile;
        LoginTimeText.text = loginTime;
        LoginButton.enabled = loginButtonEnabled;
        // Expects the button's label Text to be its first child.
        LoginButton.transform.GetChild(0).GetComponent<Text>().text = logtext;
        if(!LoginButton.gameObject.activeSelf){LoginButton.gameObject.SetActive(true);}
        // Exactly one of the two buttons ends up visible: an enabled login shows LoginButton, a
        // disabled one shows CantLoginButton.
        CantLoginButton.gameObject.SetActive(!loginButtonEnabled);
        LoginButton.gameObject.SetActive(loginButtonEnabled);
    }
	public void TaskPanelUpdataList(List<TaskData> tasks)
	{
		// Captured before any cloning, so the cleanup below inspects only the children that
		// existed before this call.
		int taskGroupChildCount = GridLayoutGroup.transform.childCount;
		GameObject rankItem = null;
		Action action = () =>
		{
            var gettedList = new List<TaskPanelItemUI>();               //已领取
            var readyToGetList = new List<TaskPanelItemUI>();           //可领取
            var isNotGetList = new List<TaskPanelItemUI>();             //未达成
            CanGet = false;
			for (int i = 0; i < tasks.Count; i++)
            {
                TaskData _data = tasks[i];
				GameObject t = null;
				// Existing children are reused by index. For example, 3 children and 5 tasks reuse
				// children 0 to 2 and clone rankItem for indices 3 and 4.
				if(i < taskGroupChildCount)
				{
					t = GridLayoutGroup.transform.GetChild(i).gameObject;
				}
				else
				{
					t = GameObject.Instantiate(rankItem,GridLayoutGroup.transform);
					t.name = "taskItem" + i;
				}
				TaskPanelItemUI taskPanelItemUI =  t.GetComponent<TaskPanelItemUI>();
				taskPanelItemUI.UpdateData(_playerInfo,tasks[i]);
                if(taskPanelItemUI.CanGet)
                {
                    CanGet = true;
                }
                if(_data.isGet)
                {
                    gettedList.Add(taskPanelItemUI);
                }
                else if(taskPanelItemUI.CanGet)
                {
                    readyToGetList.Add(taskPanelItemUI);
                }
                else
                {
                    isNotGetList.Add(taskPanelItemUI);
                }
			}
            // Claimed items move to the end in their list order. Claimable items each move to the
            // front, so their order reverses: A, B becomes B, A. Pending items stay in between.
            for (int i = 0; i < gettedList.Count; i++)
            {
                var _item = gettedList[i];
                _item.transform.SetAsLastSibling();
            }
            for (int i = 0; i < readyToGetList.Count; i++)
            {
                var _item = readyToGetList[i];
                _item.transform.SetAsFirstSibling();
            }
            RectTransform contentRectTransform = GridLayoutGroup.GetComponent<RectTransform>();
            // Assumes one column. For example, a cell height of 100, spacing of 10 and 4 tasks
            // give 4*100 + 3*10 = 430.
            var newHeight = GridLayoutGroup.cellSize.y * tasks.Count + GridLayoutGroup.spacing.y * (tasks.Count - 1);
            if(newHeight != contentRectTransform.sizeDelta.y)
            {
                contentRectTransform.sizeDelta = new Vector2(contentRectTransform.sizeDelta.x,newHeight);
            }
			// Children beyond tasks.Count belong to none of the three lists and are destroyed. For
			// example, 6 children and 4 tasks leave 2 to destroy.
			if(taskGroupChildCount > tasks.Count)
			{
				List<GameObject> gos = new List<GameObject>();
				for (int i = 0; i < taskGroupChildCount; i++)
				{
					GameObject child = GridLayoutGroup.transform.GetChild(i).gameObject;
					TaskPanelItemUI childUI = child.GetComponent<TaskPanelItemUI>();
					if(!gettedList.Contains(childUI) && !readyToGetList.Contains(childUI) && !isNotGetList.Contains(childUI))
					{
						gos.Add(child);
					}
				}
				gos.ForEach(o => {GameObject.Destroy(o);});
			}
		};
		// When children already exist, the first one serves as the clone template. Otherwise the
		// prefab is loaded asynchronously and the action runs in the callback.
		if(taskGroupChildCount != 0)
		{
			rankItem = GridLayoutGroup.transform.GetChild(0).gameObject;
			action();
		}
		else
		{
			RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/ks/Resources/Prefabs/UI", ar =>
			{
				if (!ar.isDone) 
				{
					Debug.Log("正在加载 TaskPanelItem url=" + ar.URL);
				}
				if (ar.isDone) 
				{
					// The action runs only when loading finishes without an error; on failure the
					// list stays empty and CanGet keeps its previous value.
					if (string.IsNullOrEmpty(ar.Error))
					{
						rankItem = ar.Get<GameObject>("TaskPanelItem");
						action();
					}
					else
                    {
                        Debug.LogError("加载 TaskPanelItem 失败：" + ar.Error + " url: " + ar.URL);
                    }
				}
			});
		}
	}
}
