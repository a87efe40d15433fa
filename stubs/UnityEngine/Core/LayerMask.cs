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
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? StandInNames[layer] : "";
    }
}
