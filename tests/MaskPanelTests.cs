using UnityEngine;
using Xunit;

// The tutorial mask as Unity's raycast asks it: only a tap inside the hole reaches the buttons below.
public class MaskPanelTests
{
    [Fact]
    public void OnlyAPointInsideTheHolePassesTheMask()
    {
        // The components are made outside any scene, straight from code.
        MaskPanel mask = new GameObject("MaskPanel").AddComponent<MaskPanel>();
        var hole = (RectTransform)new GameObject("Target").transform;
        hole.position = new Vector3(200, 300, 0);
        // The hole is 100×40 around (200, 300), so it covers x 150..250 and y 280..320.
        hole.sizeDelta = new Vector2(100, 40);

        Assert.True(mask.IsRaycastLocationValid(new Vector2(200, 300), null), "no hole: every tap is taken");
        mask.RaycastRectTransform = hole;
        // Inside the hole the mask reports the point as not its own, so the tap falls through to
        // the button below.
        Assert.False(mask.IsRaycastLocationValid(new Vector2(240, 285), null));
        Assert.True(mask.IsRaycastLocationValid(new Vector2(260, 300), null));
        Assert.True(mask.IsRaycastLocationValid(new Vector2(200, 330), null));
        // ResetMash drops the hole, and the mask takes every tap again.
        mask.ResetMash();
        Assert.True(mask.IsRaycastLocationValid(new Vector2(200, 300), null));
    }
}
