/*
 * A click on the attached Button passes this component to TargetPanel.SetSelectButton, then sends
 * a command string through valsano.Core.MainCommand.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectButton : MonoBehaviour
{
    public int SelectID;
    public Image SelectImage;
    public Image ItemImage;
    public Text ItemLevelText;
    public TargetPanel TargetPanel;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            TargetPanel.SetSelectButton(this);
            valsano.Core.MainCommand.Send("点击音效2");
        });
    }

}
