// Stand-in for Unity's UnityEngine.Transform and RectTransform: a pose in a parent chain, written from
// the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Models a transform as a local position, rotation and scale under an optional parent, and
    /// derives the world values by walking the parent chain; changing the parent moves the object
    /// between child lists and rewrites its local values from the world ones captured first.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.ToWorld(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>Setting it keeps the world position, rotation and (axis by axis) scale.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = Scale();
                if (_parent != null)
                {
                    _parent._children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value._children.Add(this);
                    Vector3 parentScale = value.Scale();
                    _localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
                }
                else
                {
                    _localScale = worldScale;
                }
                position = worldPosition;
                rotation = worldRotation;
                Engine.Refresh(gameObject);
            }
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        /// <summary>Turns by angle degrees about an axis given in local space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>Over a copy of the children, so the loop may move them.</summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        private Vector3 ToWorld(Vector3 point)
        {
            Vector3 p = _localRotation * Vector3.Scale(_localScale, point) + _localPosition;
            return _parent == null ? p : _parent.ToWorld(p);
        }

        private Vector3 ToLocal(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(_localRotation) * ((_parent == null ? point : _parent.ToLocal(point)) - _localPosition);
            return new Vector3(p.x / _localScale.x, p.y / _localScale.y, p.z / _localScale.z);
        }

        private Vector3 Scale()
        {
            return _parent == null ? _localScale : Vector3.Scale(_parent.Scale(), _localScale);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// In this stub anchoredPosition is stored on its own and never touches localPosition,
        /// unlike Unity's RectTransform, where setting it moves the rect relative to its anchors.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
    }
}
