// Stand-in for UnityEngine.Rect (engine not available here).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }
}
