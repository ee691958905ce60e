/// <summary>
/// Holds one tutorial entry's ID, text and people count, plus a completion flag.
/// </summary>
public class TutorialPanelData
{
    public int ID = 0;
    public string Text = null;
    public int People = 0;

    ///<summary>是否已经完成过</summary>
    public bool isCompleted = false;
}
