/*
 * Holds one title row: its name, coin threshold and current-title flag.
 */
using valsano.Core;

public class PlayerPanelTitleData
{
    public string title;
    public LargeValue coin;
    public bool isPlayerSelf;
}
