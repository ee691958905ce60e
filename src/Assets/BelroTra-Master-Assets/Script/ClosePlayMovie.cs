/*
 * Switches the sub-panels under the PlayMovie child. Most actions first call CloseAll, which hides
 * PlayMovie and every sub-panel and sends a close command, then turn on the one panel that comes
 * next in the flow. The two combo closers only hide their own popup. The replay action also
 * rebuilds the round by resetting the movie data, flattening the ten pillars and requesting new
 * earnings.
 */
using UnityEngine;

public class ClosePlayMovie : MonoBehaviour
{
    public void ChoosePlayClose()
    {
        CloseAll();
        // CloseAll has just deactivated PlayMovie, so this panel stays hidden in the hierarchy
        // until PlayMovie itself is activated again.
        this.transform.Find("PlayMovie").transform.Find("ChoosePlay").gameObject.SetActive(true);
    }

    public void ChooseActorsClose()
    {
        CloseAll();
        this.transform.Find("PlayMovie").transform.Find("ChooseActors").gameObject.SetActive(true);
    }

    public void MakingMovieClose()
    {
        CloseAll();
        this.transform.Find("PlayMovie").transform.Find("MakingMovie").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides only this popup and leaves the rest as is; MakingMovie waits for its Combo1 and Combo2
    /// to be inactive before it shows the result.
    /// </summary>
    public void BestCombo1Close()
    {
        this.transform.Find("PlayMovie").transform.Find("BestCombo").transform.Find("Combo1").gameObject.SetActive(false);
    }

    public void BestCombo2Close()
    {
        this.transform.Find("PlayMovie").transform.Find("BestCombo").transform.Find("Combo2").gameObject.SetActive(false);
    }

    public void MovieResultClose()
    {
        CloseAll();
        this.transform.Find("PlayMovie").transform.Find("MovieReward").gameObject.SetActive(true);
    }

    public void MovieRewardClose(int Num)   //再来一次
    {
        CloseAll();
        this.transform.Find("PlayMovie").transform.Find("MovieReward").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("ChoosePlay").gameObject.SetActive(true);
        this.transform.GetComponent<PlayMovieLoad>().SetMovie();               //重置电影数值
        // Scale (1, 0, 1) is the starting size Histogram grows pillars from, so each bar regrows
        // from zero height.
        this.transform.GetComponent<PlayMovieMain>().Pillar1.transform.localScale = new Vector3(1, 0, 1);   //重置我的柱状图
        this.transform.GetComponent<PlayMovieMain>().Pillar2.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar3.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar4.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar5.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar6.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar7.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar8.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar9.transform.localScale = new Vector3(1, 0, 1);
        this.transform.GetComponent<PlayMovieMain>().Pillar10.transform.localScale = new Vector3(1, 0, 1);

        this.transform.GetComponent<PlayMovieMain>().GetMovieEarning(Num);     //重新洗牌给数值

    }

    /// <summary>
    /// Each child is found by name on every call; Transform.Find returns null for a missing name,
    /// so renaming a child breaks these lines with a null reference.
    /// </summary>
    public void CloseAll()
    {
        this.transform.Find("PlayMovie").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("ChoosePlay").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("ChooseActors").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("MakingMovie").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("BestCombo").transform.Find("Combo1").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("BestCombo").transform.Find("Combo2").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("MovieResult").gameObject.SetActive(false);
        this.transform.Find("PlayMovie").transform.Find("MovieReward").gameObject.SetActive(false);

        valsano.Core.MainCommand.Send("PlayMoviePanel_LiveClose");

    }
}
