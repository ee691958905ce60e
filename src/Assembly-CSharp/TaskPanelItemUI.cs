/*
 * Shows one task row: UpdateData stores the player and task, fills the texts, picks an active or
 * grey claim button and sizes a progress bar. Sprites arrive through asynchronous asset loads
 * whose callbacks return early until loading has finished. Start applies the frame sprites and
 * wires the claim button, which sends messages through MainCommand using the task last passed to
 * UpdateData. CanGet records whether the row was claimable at the last update and is cleared on
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanelItemUI : MonoBehaviour
{
    public Image TaskBGImage;
    public Image BlackImage;
    public Image TaskImage;
    public Text TaskNameText;
    public RectTransform TaskRateBGTR;
    public Image TaskRateImg;
    public Text TaskRateText;
    public Text HeiKaText;
    public Image XuKeImage;
    public Text XukeText;
    public Button GetButton;
    /// <summary>
    /// Set true only when UpdateData finds the task unclaimed with its count at or above the
    /// maximum; it is cleared by UpdateData otherwise and by a click.
    /// </summary>
    public bool CanGet;

    private TaskData _taskData;
    private PlayerInfo _playerInfo;

    private void Load()
    {
        // The callback can run before loading finishes, so it logs and waits for the finished call
        // before assigning the frame, button and progress sprites from one bundle.
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡", (ar) =>
        {
            if (!ar.isDone)
            {
                Debug.Log($"正在加载 打卡 url={ar.URL}");
                return;
            }

            if (string.IsNullOrEmpty(ar.Error))
            {
                TaskBGImage.sprite = ar.Get<Sprite>("打卡任务图标");
                GetComponent<Image>().sprite = ar.Get<Sprite>("打卡任务框");
                // The button starts grey; UpdateData swaps in the active sprite when the task can
                // be claimed.
                GetButton.image.sprite = ar.Get<Sprite>("打卡任务按钮灰");
                TaskRateBGTR.GetComponent<Image>().sprite = ar.Get<Sprite>("打卡任务框");
                TaskRateImg.sprite = ar.Get<Sprite>("打卡任务进度");
            }
            else
            {
                Debug.LogError($"加载 打卡 失败：{ar.Error} url: {ar.URL}");
            }
        });
    }

    private void Start()
    {
        Load();
        GetButton.onClick.AddListener(() =>
        {
            // Clears the flag without disabling the button; the row changes state only on the next
            // UpdateData call.
            CanGet = false;
            //黑卡,来源。数量
            valsano.Core.MainCommand.Send("TipsPanel_ShowTextTips", ("黑卡+" + _taskData.GetHeiKa + " 许可证+" + _taskData.GetLicense));
            valsano.Core.MainCommand.Send("TaskPanel_TaskGetButton_Clicked", _taskData);
            valsano.Core.MainCommand.Send("点击音效2");

            valsano.JuLiangSDK.gt_get_coins("黑卡", "每日任务", _taskData.GetHeiKa);
        });
    }

    public void UpdateData(PlayerInfo playerInfo, TaskData data)
    {
        _playerInfo = playerInfo;
        _taskData = data;
        // The task ID as text is the sprite name inside the icon bundle; capturing it now keeps
        // the callback on this task's icon.
        var j = data.ID.ToString();
        RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡/任务图标", (ar) =>
        {
            if (!ar.isDone) { return; }

            if (ar.isDone && string.IsNullOrEmpty(ar.Error))
            {
                TaskImage.sprite = ar.Get<Sprite>(j);
                TaskImage.SetNativeSize();
            }
        });
        TaskNameText.text = data.Name;
        HeiKaText.text = data.GetHeiKa.ToString();
        XukeText.text = data.GetLicense.ToString();

        // A task is locked when it is already claimed or still short of its count. For example, 3
        // of 5 unclaimed is locked, while 5 of 5 unclaimed can be claimed.
        if (data.isGet || data.CurrentCount < data.MaxCount)
        {
            CanGet = false;
            GetButton.enabled = false;
            RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡", (ar) =>
            {
                if (!ar.isDone) { return; }

                if (ar.isDone && string.IsNullOrEmpty(ar.Error))
                {
                    GetButton.image.sprite = ar.Get<Sprite>("打卡任务按钮灰");
                }
            });
            if (data.isGet)
            {
                TaskRateText.text = ("已完成");
            }
            else
            {
                TaskRateText.text = (data.CurrentCount + "/" + data.MaxCount);
            }
            // The fill fraction scales the background width: 3 of 5 on a 200-wide bar gives 0.6, a
            // width of 120. A count of 7 of 5 gives 1.4, clamped to full width. A zero MaxCount
            // with a positive count gives infinity, which is also clamped.
            var a = (float)data.CurrentCount / (float)data.MaxCount;
            if (a > 1)
            {
                a = 1f;
            }
            TaskRateImg.rectTransform.sizeDelta = (new Vector2(TaskRateBGTR.sizeDelta.x * a, TaskRateImg.rectTransform.sizeDelta.y));
        }
        else
        {
            GetButton.enabled = true;
            RenreVo.core.AssetManagement.AssetManagement.LoadAssetAsync("Assets/Resources/Textures/打卡", (ar) =>
            {
                if (!ar.isDone) { return; }

                if (ar.isDone && string.IsNullOrEmpty(ar.Error))
                {
                    GetButton.image.sprite = ar.Get<Sprite>("打卡任务按钮");
                }
            });

            if (data.CurrentCount < data.MaxCount)
            {
                TaskRateText.text = (data.CurrentCount + "/" + data.MaxCount);
            }
            else
            {
                TaskRateText.text = ("已完成");
            }
            var a = (float)data.CurrentCount / (float)data.MaxCount;
            if (a > 1)
            {
                a = 1f;
            }
            TaskRateImg.rectTransform.sizeDelta =
                (new Vector2(a * TaskRateBGTR.sizeDelta.x, TaskRateImg.rectTransform.sizeDelta.y));
            CanGet = true;
        }
        // The overlay is shown only for claimed tasks, whichever branch ran.
        BlackImage.gameObject.SetActive(data.isGet);
    }
}
