// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt (anti-cheat library not available here): a plain int holder, nothing is encrypted.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt o) { return o.value; }

        public override bool Equals(object obj) { return obj is ObscuredInt o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
