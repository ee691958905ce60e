// Stand-in for the Spine runtime (Spine, Spine.Unity): the renderer's part. SkeletonGraphic keeps what is set on it
// and plays nothing.
using UnityEngine.UI;

namespace Spine
{
    public class TrackEntry { }

    public class Event { }

    public class AnimationState
    {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => new TrackEntry();

        public void ClearTracks() { }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();

        /// <summary>The skeleton's atlas texture (blank).</summary>
        public override UnityEngine.Texture mainTexture { get; } = new UnityEngine.Texture2D { name = "SkeletonGraphic" };
    }
}
