// Stand-in for the anti-cheat asset's ObscuredInt, ObscuredFloat and ObscuredBool: each holds its value as is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        /// <summary>
        /// The real ObscuredInt keeps this value encrypted under a key in memory; here it is the
        /// plain int.
        /// </summary>
        int value;
        public static implicit operator ObscuredInt(int v) => new ObscuredInt { value = v };
        public static implicit operator int(ObscuredInt o) => o.value;
        public static ObscuredInt operator ++(ObscuredInt o) => o.value + 1;
        public static ObscuredInt operator --(ObscuredInt o) => o.value - 1;
        public override string ToString() => value.ToString();
    }

    [Serializable]
    public struct ObscuredFloat
    {
        float value;
        public static implicit operator ObscuredFloat(float v) => new ObscuredFloat { value = v };
        public static implicit operator float(ObscuredFloat o) => o.value;
        public override string ToString() => value.ToString();
    }

    [Serializable]
    public struct ObscuredBool
    {
        bool value;
        public static implicit operator ObscuredBool(bool v) => new ObscuredBool { value = v };
        public static implicit operator bool(ObscuredBool o) => o.value;
        public override string ToString() => value.ToString();
    }
}
