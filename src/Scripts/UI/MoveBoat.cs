/*
 * Plays boat and figure animations for one screen with DOTween, keeping the shared maskAll overlay
 * active while they run. MoveStartBoat slides the boat in from the right to its starting x, and
 * Move_Boat_Real slides it to x = 33 and then calls haitianBtn. CompentShowHaitian pops up the
 * three figures, optionally lights the fires, and starts a timed loop that sends the boat off to
 * the left and requests the result.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class MoveBoat : MonoBehaviour {
    public GameObject boatObj;
    Transform people0;
    Transform people1;
    Transform people2;

    GameObject showVideoPanelObj;
    GameObject adObj;
    GameObject resultObj;

    Vector3 origenBoatPos;

    GameObject fire0;
    GameObject fire1;
    GameObject fire2;
    bool StopKey;
    private void Awake()
    {
        boatObj= transform.Find("Boat").gameObject;
        // Kept so MoveStartBoat can tween the boat back to its starting x.
        origenBoatPos = boatObj.transform.localPosition;
        fire0 = transform.Find("Fire0").gameObject;
        fire1 = transform.Find("Fire1").gameObject;
        fire2 = transform.Find("Fire2").gameObject;
        people0 = boatObj.transform.Find("left");
        people1 = boatObj.transform.Find("middle");
        people2 = boatObj.transform.Find("Right");
        showVideoPanelObj = transform.parent.Find("BlackPanel").gameObject;
        adObj = showVideoPanelObj.transform.Find("ADPanel").gameObject;
        resultObj = showVideoPanelObj.transform.Find("ResultPanel").gameObject;
    }

    /// <summary>
    /// 假装自己正在跳转，然后过渡到海天盛筵的界面
    /// </summary>
    public void MoveStartBoat()
    {
        // Placed at x = 1069 with the saved y and z, then tweened to the saved x over 2 seconds;
        // maskAll stays on until OnComplete.
        boatObj.transform.localPosition = new Vector3(1069, origenBoatPos.y, origenBoatPos.z);

        EffectToolFuc.effectToolInstance.maskAll.SetActive(true);
        boatObj.transform.DOLocalMoveX(origenBoatPos.x, 2f).OnComplete(() => {
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);
        });
    }

    /// <summary>
    /// 真正跳入海天
    /// </summary>
    public void Move_Boat_Real()
    {
        EffectToolFuc.effectToolInstance.maskAll.SetActive(true);
        boatObj.transform.DOLocalMoveX(33, 2f).OnComplete(() => {
            //去除蒙版
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);

            //布置界面
           
            GameManager.instanceGameManager.haitianBtn();
        });
    }

    /// <summary>
    /// 构造显示体
    /// </summary>
    public void CompentShowHaitian(bool isVideo) {
        EffectToolFuc.effectToolInstance.maskAll.SetActive(true);

        PeopleShow(people0);
        PeopleShow(people1);
        PeopleShow(people2);

        if (isVideo) {
            FireObj();
        }

        StartCoroutine("peopleChangeDir");
    }

    void PeopleShow(Transform peopleTrans) {
        peopleTrans.gameObject.SetActive(true);
        // Each figure grows from a y scale of 0 to full size over 1 second with a bounce ease.
        peopleTrans.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce, 5, 10).ChangeStartValue(new Vector3(1, 0, 1));
    } 
    void FireObj() {
        SetFireBool(true);

    }
    /// <summary>
    /// Fires appear staggered: fire0 at once, fire1 after 0.2 seconds and fire2 0.5 seconds after
    /// the start.
    /// </summary>
    IEnumerator FieTimeLater() {
        fire0.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        fire1.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        fire2.SetActive(true);
    }

    void SetFireBool(bool fireOpen) {
        if (fireOpen)
        {
            StartCoroutine("FieTimeLater");
        }
        else {
            fire0.SetActive(false);
            fire1.SetActive(false);
            fire2.SetActive(false);
        }
    }

    IEnumerator peopleChangeDir() {
        StopKey = false;
        int indexSec = 0;
        int socalPeople = 1;
        while (true)
        {
            // people2's x scale alternates between -1 and 1 once a second to mirror it; after the
            // third second BoatLeaveMove starts once, and flipping goes on until the leave tween's
            // OnComplete sets StopKey.
            socalPeople *= -1;
            yield return new WaitForSeconds(1f);
            indexSec++;
            this.people2.transform.localScale = new Vector3(socalPeople, 1, 1);
            if (indexSec == 3)
            {
                BoatLeaveMove();
            }
            if (StopKey)
            {
                break;
            }
        }
    }

    void BoatLeaveMove() {
        // All cleanup waits for the 3-second tween to x = -1358: fires off, result requested, loop
        // stopped, figures hidden and maskAll released.
        boatObj.transform.DOLocalMoveX(-1358, 3f).SetEase(Ease.InQuad, 5, 10).OnComplete(() => {
            SetFireBool(false);
            GetResultCoin();
            StopKey = true;
            people0.gameObject.SetActive(false);
            people1.gameObject.SetActive(false);
            people2.gameObject.SetActive(false);
            EffectToolFuc.effectToolInstance.maskAll.SetActive(false);
        });
    }

    void GetResultCoin() {
        GameManager.instanceGameManager.SetResultHaitian();
    }
}
