// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredBool (anti-cheat library not available here): a plain bool holder, nothing is encrypted.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool
    {
        bool value;

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { value = value }; }
        public static implicit operator bool(ObscuredBool o) { return o.value; }

        public override bool Equals(object obj) { return obj is ObscuredBool o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
