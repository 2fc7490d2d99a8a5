// Stand-in for the Unity engine's Transform and RectTransform; not the real UnityEngine.
// Parent rotation and scale apply to the world position, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is not null && p.destroyed) p = null;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentT is not null) parentT.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentT = p;
            if (p is not null) p.children.Add(this);
            else if (!gameObject.isPrefab) Engine.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ActiveChanged(gameObject, wasActive);
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 ps = parentT is null ? Vector3.one : parentT.lossyScale;
                return new Vector3(localScale.x * ps.x, localScale.y * ps.y, localScale.z * ps.z);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            Vector3 inParent = localPosition + localRotation * scaled;
            return parentT is null ? inParent : parentT.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentT is null ? p : parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 position
        {
            get { return parentT is null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        // Both in the object's own axes, as Unity does by default.
        public void Translate(Vector3 translation) { position += TransformDirection(translation); }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in current.children)
                    if (c.name == part && !c.destroyed) { next = c; break; }
                if (next is null) return null;
                current = next;
            }
            return current;
        }

        // A copy, so scripts may reparent or destroy children while they walk them.
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal static RectTransform Replace(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rt = new RectTransform();
            rt.gameObject = go;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            if (old.parentT is not null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (Transform c in old.children) { c.parentT = rt; rt.children.Add(c); }
            go.components[go.components.IndexOf(old)] = rt;
            go.transform = rt;
            return rt;
        }
    }

    public static class RectTransformUtility
    {
        // True when the screen point falls inside the rect, taking the rect's size in world units
        // around its position (screen space overlay canvases pass a null camera: pixels).
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 s = rect.lossyScale;
            Vector2 half = new Vector2(rect.sizeDelta.x * s.x / 2, rect.sizeDelta.y * s.y / 2);
            Vector2 center = rect.position;
            if (cam != null)
            {
                Vector3 a = cam.WorldToScreenPoint(rect.position - (Vector3)half);
                Vector3 b = cam.WorldToScreenPoint(rect.position + (Vector3)half);
                center = (a + b) / 2;
                half = new Vector2(Mathf.Abs(b.x - a.x) / 2, Mathf.Abs(b.y - a.y) / 2);
            }
            // Treats the rect as centred on its position and ignores rotation; Unity tests the
            // point in the rect's own space, so pivot and rotation count there.
            return Mathf.Abs(screenPoint.x - center.x) <= half.x && Mathf.Abs(screenPoint.y - center.y) <= half.y;
        }
    }
}
