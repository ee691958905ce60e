// Stand-in for UnityEngine.Transform and RectTransform: parent, ordered children, '/' paths, sibling order,
// and positions and sizes kept consistent with each other (no layout engine). Every object's transform is a
// RectTransform, as on a UI canvas. Also RectTransformUtility's hit test and ICanvasRaycastFilter, on a screen-space
// overlay canvas, where a screen point is a world position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NoClone] internal Transform parentT;
        [NoClone] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;
        internal Vector3 euler;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Host.Reparent(this, p);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index)
        {
            if (go.placeholder)
            {
                while (children.Count <= index) Host.NewPlaceholderChild(this, children.Count.ToString());
            }
            return children[index];
        }

        /// <summary>Finds a child by name or by a path of names separated by '/'; inactive children count.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.go.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null && t.go.placeholder) next = Host.NewPlaceholderChild(t, part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() => parentT == null ? Host.RootIndex(go) : parentT.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void Translate(Vector3 translation) => position += translation;

        public void Rotate(Vector3 eulers) => euler += eulers;

        public Vector3 InverseTransformPoint(Vector3 point) => point - position;

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // offsets as Unity computes them with the anchors together and the pivot in the middle
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * 0.5f;
            set => SetOffsets(value, offsetMax);
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * 0.5f;
            set => SetOffsets(offsetMin, value);
        }

        private void SetOffsets(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            anchoredPosition = (min + max) * 0.5f;
        }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }

    /// <summary>Lets a component decide whether a raycast at a screen point hits it (true) or passes on.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 p = rect.InverseTransformPoint(screenPoint);
            Rect r = rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}
