// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredString (anti-cheat library not available here): a plain string holder
// (a class, so a field may be null), nothing is encrypted.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredString
    {
        readonly string value;

        ObscuredString(string value) { this.value = value; }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
        public static implicit operator string(ObscuredString o) { return o == null ? null : o.value; }

        public override bool Equals(object obj) { return obj is ObscuredString o && o.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value; }
    }
}
