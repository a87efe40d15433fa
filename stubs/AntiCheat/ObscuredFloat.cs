// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat (anti-cheat library not available here): a plain float holder, nothing is encrypted.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat
    {
        float value;

        public override bool Equals(object obj) { return obj is ObscuredFloat o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
