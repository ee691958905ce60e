/*
 * Represents large numbers as a double _value times ten to the long _multiple, with arithmetic,
 * comparison, parsing and display on that pair. The pair is not normalised when constructed, so
 * one number can have many pairs; equality and comparison rescale through the "e8" string form of
 * the double. Addition and multiplication first move the double's own decimal exponent into
 * _multiple once it passes a threshold, keeping the double far from overflow. ToViewString formats
 * with unit suffixes read once from a CSV resource, one suffix per group of four decimal digits.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace valsano.Core
{
    /// <summary>
    /// 大数 使用 e 表示法封装自定义类， value * 10 ^ multiple
    /// </summary>
    public struct LargeValue
    {
        private double _value;
        private long _multiple;

        public LargeValue(double value, long multiple)
        {
            _value = value;
            _multiple = multiple;
        }

        /// <summary>
        /// Tries the "mEn" form first, so "1.5e20" gives value 1.5 and multiple 20. Next it tries a
        /// plain double, so "123.4" gives (123.4, 0). Null, empty or unparseable text gives zero.
        /// </summary>
        public LargeValue(string valueString)
        {
            if (string.IsNullOrEmpty(valueString))
            {
                _value = 0;
                _multiple = 0;
            }
            else if (TryParseExponent(valueString, out _value, out _multiple))
            {
            }
            else if (double.TryParse(valueString, out _value))
            {
                _multiple = 0;
            }
            else
            {
                _value = 0;
                _multiple = 0;
            }
        }


        /// <summary>
        /// index &gt; 0 rejects text starting with E. The result is true only when both the part
        /// before E and the part after it parse.
        /// </summary>
        private static bool TryParseExponent(string s, out double value, out long multiple)
        {
            int index = s.IndexOfAny(new[] { 'E', 'e' });
            value = 0;
            multiple = 0;
            return index > 0 && double.TryParse(s.Substring(0, index), out value) && long.TryParse(s.Substring(index + 1), out multiple);
        }

        /// <summary>
        /// With equal multiples, or a zero on either side, values are compared directly. Otherwise
        /// each value is split into its e8 mantissa and exponent, and the exponent is folded into
        /// multiple: (1500, 0) and (1.5, 3) both become mantissa 1.5 with total exponent 3.
        /// Mantissas are rounded to nine significant digits first.
        /// </summary>
        private static bool AreEqual(LargeValue lv1, LargeValue lv2)
        {
            if (lv1.Multiple == lv2.Multiple || lv1.Value == 0 || lv2.Value == 0)
                return lv1.Value == lv2.Value;
            GetValueAndMultipleOfDouble(lv1.Value, out double v1, out long m1);
            GetValueAndMultipleOfDouble(lv2.Value, out double v2, out long m2);
            return v1 == v2 && m1 + lv1.Multiple == m2 + lv2.Multiple;
        }

        /// <summary>
        /// 双精度浮点数的最大指数,又称：略大于2的 1024 次幂
        /// </summary>
        static double MaxMultipleOfDouble { get => 308; }
        /// <summary>
        ///双精度浮点数的最大指数 ，向上溢出的判断值
        /// </summary>
        static double MaxMultipleOfDoubleValueSafeAdd { get => 306; }
        /// <summary>
        /// 双精度浮点数的最大指数 ，向上述乘的最大指数判断值
        /// </summary>
        static double MaxMultipleOfDoubleValueSafeMultiply { get => 154; }


        public double Value { get => _value; }

        public long Multiple { get => _multiple; }

        /// <summary>
        /// Loaded from the CSV text resource on first use and kept in _unit_. The first line is
        /// skipped as a header, and only lines with exactly two comma-separated cells add their
        /// second cell, so index i is the suffix ToViewString uses for 10^(4i).
        /// </summary>
        static string[] _unit
        {
            get
            {
                if (null == _unit_ || 0 == _unit_.Length)
                {
                    var list = new List<string>();
                    var textAsset = Resources.Load<TextAsset>("Config/CSV/数字变字符");
                    var csvContent = textAsset.text;
                    var lines = csvContent.Split('\n');
                    for (int i = 1; i < lines.Length; i++)
                    {
                        var line = lines[i];
                        var cell = line.Split(',');
                        if (cell.Length != 2)
                            continue;
                        var unit = cell[1];
                        list.Add(unit);
                    }
                    _unit_ = list.ToArray();
                }
                return _unit_;
            }
        }
        static string[] _unit_;

        /// <summary> 把double值转换为e表示法 value * 10 ^ multiple </summary>
        public static void GetValueAndMultipleOfDouble(double doubleValue, out double value, out long multiple)
        {
            // "e8" gives one digit, eight decimals and a signed exponent. For example, 12345.6
            // becomes "1.23456000e+004", so value is 1.23456 and multiple is 4; zero yields (0,
            // 0).
            var doubleValueString = doubleValue.ToString("e8");

            var _index = doubleValueString.IndexOf("e");

            multiple = long.Parse(doubleValueString.Substring(_index + 1));
            value = double.Parse(doubleValueString.Substring(0, _index));
        }

        /// <summary>
        /// 获取 double 的指数。e 表示法。
        /// </summary>
        /// <param name="doubleValue"></param>
        /// <returns></returns>
        public static long GetMultipleOfDouble(double doubleValue)
        {
            // Same e8 split, returning only the exponent.
            var doubleValueString = doubleValue.ToString("e8");
            var _index = doubleValueString.IndexOf("e");
            return long.Parse(doubleValueString.Substring(_index + 1));
        }

        /// <summary>
        /// 获取 double 值的小数点以前的值。e 表示法。
        /// </summary>
        /// <param name="doubleValue"></param>
        /// <returns></returns>
        public static double GetValueOfDouble(double doubleValue)
        {
            // Same e8 split, returning only the mantissa, rounded to nine significant digits.
            var doubleValueString = doubleValue.ToString("e8");
            var _index = doubleValueString.IndexOf("e");
            return double.Parse(doubleValueString.Substring(0, _index));
        }

        /// <summary>
        /// value*10^multiple 指数过大，导致安全加的数据消失 
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool CanSafeAdd(double v)
        {
            // True when the double's own exponent is at most 306, so two such values can be added
            // without overflowing a double.
            var tmpMultiple = GetMultipleOfDouble(v);
            return tmpMultiple <= MaxMultipleOfDoubleValueSafeAdd;
        }

        /// <summary>
        /// value*10^multiple 指数过大，导致安全乘的数据消失 
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool CanSafeMultiply(double v)
        {
            // The threshold is 154, about half of the double's maximum exponent, because the
            // exponents of the two values add up in a product.
            var tmpMultiple = GetMultipleOfDouble(v);
            return tmpMultiple <= MaxMultipleOfDoubleValueSafeMultiply;
        }

        /// <summary>
        /// 获取可以相加的大数
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static LargeValue GetSafeAddOfLargeValue(LargeValue v)
        {
            // When the exponent passes the threshold, the value is replaced by its e8 mantissa and
            // the exponent moves into multiple. For example, value 2.5e307 with multiple 10
            // becomes (2.5, 317).
            long _v = GetMultipleOfDouble(v.Value);
            if (_v <= MaxMultipleOfDoubleValueSafeAdd)
            {
                return v;
            }
            var value = GetValueOfDouble(v.Value);
            return new LargeValue(value, _v + v.Multiple);
        }

        /// <summary>
        /// 获取可以相乘的大数
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static LargeValue GetSafeMultiplyOfLargeValue(LargeValue v)
        {
            long _v = GetMultipleOfDouble(v.Value);
            if (_v <= MaxMultipleOfDoubleValueSafeMultiply)
            {
                return v;
            }
            var value = GetValueOfDouble(v.Value);
            return new LargeValue(value, _v + v.Multiple);
        }


        /// <summary>
        /// 把大数转换为 double
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double GetDouble(LargeValue v)
        {
            // Returns the value directly when multiple is 0. Otherwise it scales by 10^multiple
            // only if the total exponent stays below 308: (2, 5) gives 200000, while (1, 308)
            // throws ArgumentOutOfRangeException.
            if (v.Multiple == 0)
            {
                return v.Value;
            }

            long valueMultiple = GetMultipleOfDouble(v.Value);

            if (((valueMultiple + v.Multiple) < MaxMultipleOfDouble))
            {
                return v.Value * System.Math.Pow(10, v.Multiple);
            }
            else
            {
                throw new System.ArgumentOutOfRangeException("参数：" + (string)v + "不能安全的转换为 double 值");
            }
        }

        public bool SafeMultiply { get => CanSafeMultiply(Value); }
        public bool SafeAdd { get => CanSafeAdd(Value); }
        public LargeValue ConvertSafeAddOfLargeValue { get => GetSafeAddOfLargeValue(this); }
        public LargeValue ConvertSafeMultiplyOfLargeValue { get => GetSafeMultiplyOfLargeValue(this); }
        public double ConvertDouble { get => GetDouble(this); }

        /// <summary>
        /// 转换为显示需要的字符串
        /// 显示到第二位小数
        /// </summary>
        /// <returns></returns>
        public string ToViewString()
        {
            // Zero prints "0". Otherwise the total exponent is split into groups of four, where
            // index picks the suffix and ip is the leftover power. For example, 1.25e9 gives
            // exponent 9, index 2 and ip 1, so it shows "12.50" followed by _unit[2].
            if (Value == 0)
            {
                return "0";
            }
            GetValueAndMultipleOfDouble(Value, out double valueE, out long multipleE);

            long multiple = multipleE + Multiple;

            StringBuilder builders = new StringBuilder();
            // A negative exponent uses suffix 0 and scales the mantissa down: 0.05 gives valueE 5
            // and ip -2, so it shows "0.05" followed by _unit[0].
            long index = multiple < 0 ? 0 : multiple / 4;
            long ip = multiple < 0 ? multiple : multiple % 4;

            builders.Append((System.Math.Pow(10, ip) * valueE).ToString("f2"));
            // An exponent beyond the suffix table is capped at "9999.99" with the last suffix.
            if (index < _unit.Length)
                builders.Append(_unit[index]);
            else
            {
                builders = new StringBuilder();
                builders.Append("9999.99").Append(_unit[_unit.Length - 1]);
            }

            return builders.ToString();
        }

        /// <summary>
        /// 显示为 e8 指数
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Normalises through e8 before printing, so (1500, 2) prints as "1.5E5".
            GetValueAndMultipleOfDouble(Value, out double valueE, out long multipleE);
            StringBuilder builders = new StringBuilder();
            builders.Append(valueE).Append("E").Append(Multiple + multipleE);
            return builders.ToString();
        }

        /// <summary>
        /// Implicit string conversion uses ToString, so a LargeValue assigned to a string shows the
        /// E form.
        /// </summary>
        public static implicit operator string(LargeValue lv) => lv.ToString();

        /// <summary>
        /// Explicit because GetDouble throws when the number does not fit a double.
        /// </summary>
        public static explicit operator double(LargeValue lv) => lv.ConvertDouble;
        public static explicit operator LargeValue(string v) => new LargeValue(v);

        /// <summary>
        /// Every numeric type converts through double with multiple 0, so long, ulong and decimal
        /// inputs lose precision beyond double's range; bool maps to 1 or 0.
        /// </summary>
        public static implicit operator LargeValue(double v) => new LargeValue(v, 0);
        public static implicit operator LargeValue(int v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(long v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(ulong v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(uint v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(float v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(bool v) => v ? (LargeValue)1 : 0;
        public static implicit operator LargeValue(byte v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(char v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(decimal v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(sbyte v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(short v) => (LargeValue)(double)v;
        public static implicit operator LargeValue(ushort v) => (LargeValue)(double)v;

        /// <summary>
        /// Only the value is negated; the multiple stays the same.
        /// </summary>
        public static LargeValue operator -(LargeValue lv) => new LargeValue(-lv.Value, lv.Multiple);

        /// <summary>
        /// Both operands are made safe for addition, then the one with the smaller multiple is
        /// scaled down to the larger multiple before the values are added. (5, 3) + (2, 1) scales 2
        /// by 10^-2 to 0.02 and gives (5.02, 3).
        /// </summary>
        public static LargeValue operator +(LargeValue lv1, LargeValue lv2)
        {
            lv1 = lv1.ConvertSafeAddOfLargeValue;
            lv2 = lv2.ConvertSafeAddOfLargeValue;
            if (lv1.Multiple < lv2.Multiple)
            {
                LargeValue tmpV = lv1;
                lv1 = lv2;
                lv2 = tmpV;
            }

            long _multiple = lv1.Multiple - lv2.Multiple;
            double _value2 = System.Math.Pow(10, -_multiple) * lv2.Value;
            double value = lv1.Value + _value2;

            return new LargeValue(value, lv1.Multiple);
        }
        /// <summary>
        /// Subtraction is addition of the negated right operand.
        /// </summary>
        public static LargeValue operator -(LargeValue lv1, LargeValue lv2) => lv1 + -lv2;

        /// <summary>
        /// After both operands are made safe, the values multiply and the multiples add: (2, 10) *
        /// (3, 5) gives (6, 15).
        /// </summary>
        public static LargeValue operator *(LargeValue lv1, LargeValue lv2)
        {
            lv1 = lv1.ConvertSafeMultiplyOfLargeValue;
            lv2 = lv2.ConvertSafeMultiplyOfLargeValue;

            return new LargeValue(lv1.Value * lv2.Value, lv1.Multiple + lv2.Multiple);
        }

        /// <summary>
        /// The values divide and the multiples subtract: (6, 10) / (3, 4) gives (2, 6). A zero
        /// divisor value is replaced by 1, so the result keeps the dividend's value.
        /// </summary>
        public static LargeValue operator /(LargeValue lv1, LargeValue lv2)
        {
            double tValue = lv1.Value / (lv2.Value == 0 ? 1 : lv2.Value);
            long tMultiple = lv1.Multiple - lv2.Multiple;
            return new LargeValue(tValue, tMultiple);
        }

        /// <summary>
        /// Equal numbers and zero operands are settled first by sign. Equal multiples then compare
        /// values directly, and different multiples check the sign of the difference computed with
        /// +.
        /// </summary>
        public static bool operator >(LargeValue lv1, LargeValue lv2)
        {
            if (lv1 == lv2)
            {
                return false;
            }
            if (lv1.Value == 0 && lv2.Value == 0)
            {
                return false;
            }
            if (lv1.Value == 0)
            {
                return lv2.Value < 0;
            }
            if (lv2.Value == 0)
            {
                return lv1.Value > 0;
            }
            if (lv1.Multiple == lv2.Multiple)
            {
                return lv1.Value > lv2.Value;
            }
            else
            {
                return (lv1 - lv2).Value > 0;
            }
        }

        /// <summary>
        /// Mirror of &gt;, using the same order of checks.
        /// </summary>
        public static bool operator <(LargeValue lv1, LargeValue lv2)
        {
            if (lv1 == lv2)
            {
                return false;
            }
            if (lv1.Value == 0 && lv2.Value == 0)
            {
                return false;
            }
            if (lv1.Value == 0)
            {
                return lv2.Value > 0;
            }
            if (lv2.Value == 0)
            {
                return lv1.Value < 0;
            }
            if (lv1.Multiple == lv2.Multiple)
            {
                return lv1.Value < lv2.Value;
            }
            else
            {
                return (lv1 - lv2).Value < 0;
            }
        }
        /// <summary>
        /// == goes through AreEqual, so it compares the numbers and not the raw pairs; &gt;= and
        /// &lt;= reuse it.
        /// </summary>
        public static bool operator ==(LargeValue lv1, LargeValue lv2) => AreEqual(lv1, lv2);
        public static bool operator !=(LargeValue lv1, LargeValue lv2) => !(lv1 == lv2);
        public static bool operator >=(LargeValue lv1, LargeValue lv2) => lv1 == lv2 || lv1 > lv2;
        public static bool operator <=(LargeValue lv1, LargeValue lv2) => lv1 == lv2 || lv1 < lv2;
    }
}
