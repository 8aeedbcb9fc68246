// Stand-in for Small Basic's runtime library (SmallBasicLibrary.dll), which no package registry serves:
// only the members that the generated program calls.
using System;
using System.Globalization;
using System.Threading;

#pragma warning disable CS0660, CS0661
namespace Microsoft.SmallBasic.Library
{
    public struct Primitive
    {
        private readonly string text;
        private readonly decimal? number;

        internal Primitive(decimal number)
        {
            this.text = null;
            this.number = number;
        }

        private Primitive(string text)
        {
            this.text = text;
            this.number = null;
        }

        internal decimal Number
        {
            get
            {
                decimal value;
                return TryGetNumber(out value) ? value : 0;
            }
        }

        private bool TryGetNumber(out decimal value)
        {
            value = number.GetValueOrDefault();
            return number.HasValue || decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static implicit operator Primitive(double value)
        {
            return new Primitive((decimal)value);
        }

        public static implicit operator Primitive(string value)
        {
            return new Primitive(value);
        }

        /// <summary>
        /// This stub always adds numbers and reads text that is not a number as 0, whereas real
        /// Small Basic joins two values as text when either of them is not a number.
        /// </summary>
        public static Primitive operator +(Primitive left, Primitive right)
        {
            return new Primitive(left.Number + right.Number);
        }

        public static Primitive operator -(Primitive left, Primitive right)
        {
            return new Primitive(left.Number - right.Number);
        }

        public static Primitive operator *(Primitive left, Primitive right)
        {
            return new Primitive(left.Number * right.Number);
        }

        public static Primitive operator /(Primitive left, Primitive right)
        {
            return new Primitive(left.Number / right.Number);
        }

        public static Primitive operator -(Primitive value)
        {
            return new Primitive(-value.Number);
        }

        public static Primitive operator <(Primitive left, Primitive right)
        {
            return FromBoolean(left.Number < right.Number);
        }

        public static Primitive operator >(Primitive left, Primitive right)
        {
            return FromBoolean(left.Number > right.Number);
        }

        public static Primitive operator <=(Primitive left, Primitive right)
        {
            return FromBoolean(left.Number <= right.Number);
        }

        public static Primitive operator >=(Primitive left, Primitive right)
        {
            return FromBoolean(left.Number >= right.Number);
        }

        public static Primitive operator ==(Primitive left, Primitive right)
        {
            decimal leftNumber, rightNumber;
            if (left.TryGetNumber(out leftNumber) && right.TryGetNumber(out rightNumber))
            {
                return FromBoolean(leftNumber == rightNumber);
            }
            return FromBoolean(left.ToString() == right.ToString());
        }

        public static Primitive operator !=(Primitive left, Primitive right)
        {
            return FromBoolean(!ConvertToBoolean(left == right));
        }

        public static bool ConvertToBoolean(Primitive value)
        {
            return string.Equals(value.ToString(), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static Primitive op_And(Primitive left, Primitive right)
        {
            return FromBoolean(ConvertToBoolean(left) && ConvertToBoolean(right));
        }

        public static Primitive op_Or(Primitive left, Primitive right)
        {
            return FromBoolean(ConvertToBoolean(left) || ConvertToBoolean(right));
        }

        private static Primitive FromBoolean(bool value)
        {
            return new Primitive(value ? "True" : "False");
        }

        public override string ToString()
        {
            return number.HasValue ? number.Value.ToString("0.############################", CultureInfo.InvariantCulture) : text ?? "";
        }
    }

    public static class Program
    {
        public static void Delay(Primitive milliseconds)
        {
            Thread.Sleep((int)milliseconds.Number);
        }
    }

    public static class TextWindow
    {
        // The program never shows the text window, so there is nothing to wait for.
        public static void PauseIfVisible()
        {
        }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
        }

        public static void EndProgram()
        {
        }
    }
}
