// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. A transform keeps its
// place and rotation relative to its parent; scale only sizes colliders for Physics.Raycast.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        Transform parentT;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Vector3 position
        {
            get { return parentT ? parentT.position + parentT.rotation * localPosition : localPosition; }
            set { localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT ? parentT.rotation * localRotation : localRotation; }
            set { localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentT) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent) newParent.children.Add(this);
            // This stub keeps only position and rotation in world space, unlike Unity, which also
            // changes localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float yaw = (float)System.Math.Atan2(d.x, d.z) * 57.29578f;
            float pitch = -(float)System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z)) * 57.29578f;
            rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, new Vector3(1f, 0f, 0f));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal override Component CopyTo(GameObject owner)
        {
            Transform t = (Transform)base.CopyTo(owner);
            t.parentT = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform
    {
    }
}
