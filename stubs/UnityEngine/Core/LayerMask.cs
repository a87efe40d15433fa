// Stand-in for UnityEngine.LayerMask (engine not available here).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        /// <summary>The project's layer names (stand-in's own table; the host may change entries).</summary>
        public static readonly string[] StandInNames = {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Tower", "Coffee", "Pushable", "Tile", "Enemy", "", "", "Projectile",
            "EnemyClick", "UI_Drag", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? StandInNames[layer] : "";
        public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(StandInNames, name);
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
