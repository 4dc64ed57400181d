// Stand-in for UnityEngine's Transform: position and scale only, no rotation (engine stand-in, not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Vector3 localScale { get; set; } = Vector3.one;

        // World scale: the parents' scales applied.
        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Mul(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition
                : parentTransform.position + Vector3.Mul(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value
                : Vector3.Div(value - parentTransform.position, parentTransform.lossyScale);
        }

        // Setting the parent keeps the world position and scale, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == this || value == parentTransform) return;
                Vector3 worldPos = position, worldScale = lossyScale;
                bool was = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                localScale = value == null ? worldScale : Vector3.Div(worldScale, value.lossyScale);
                position = worldPos;
                Engine.ActiveChanged(gameObject, was);
            }
        }

        // For the host: the children in order.
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Used by Instantiate: attach without moving or messages.
        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        internal void Detach()
        {
            parentTransform?.children.Remove(this);
            parentTransform = null;
        }
    }
}
