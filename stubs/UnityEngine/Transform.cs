// Stand-in for the Unity engine, not the engine: the transform hierarchy, written from what the
// game's scripts in src/ and the example host call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale relative to the parent; children ride along with it.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// The scale in the world, ignoring rotation.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        internal void SetParent(Transform value, bool keepWorld)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            if (keepWorld)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The direct child with this name, active or not.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(child => child.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        /// <summary>
        /// Moves along the transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        /// <summary>
        /// Turns by these Euler angles in degrees, about the transform's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }
}
