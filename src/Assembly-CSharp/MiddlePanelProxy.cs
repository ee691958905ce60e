using UnityEngine;
using valsano.Core;

public class MiddlePanelProxy : BaseProxy
{
    private static MiddlePanelProxy _instance;
    public static MiddlePanelProxy Instance
    {
        get
        {
            //if no instance, then create
            if (_instance == null)
            {
                _instance = new MiddlePanelProxy();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Init() to do on game start
    /// </summary>
    public override void Init()
    {
        base.Init();
    }
}
