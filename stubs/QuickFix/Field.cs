// Stand-in for the old QuickFix .NET API's fields: a tag and its value, written as FIX text.
using System;
using System.Globalization;

namespace QuickFix
{
    public abstract class Field
    {
        private readonly int tag;

        protected Field(int tag)
        {
            this.tag = tag;
        }

        public int getField()
        {
            return tag;
        }

        /// <summary>
        /// The value as it is written in a message.
        /// </summary>
        public abstract string getString();

        public override string ToString()
        {
            return tag + "=" + getString();
        }
    }

    public class StringField : Field
    {
        private readonly string value;

        public StringField(int tag, string value) : base(tag)
        {
            this.value = value ?? "";
        }

        public string getValue()
        {
            return value;
        }

        public override string getString()
        {
            return value;
        }
    }

    public class CharField : Field
    {
        private readonly char value;

        public CharField(int tag, char value) : base(tag)
        {
            this.value = value;
        }

        public char getValue()
        {
            return value;
        }

        public override string getString()
        {
            return value.ToString();
        }
    }

    public class IntField : Field
    {
        private readonly int value;

        public IntField(int tag, int value) : base(tag)
        {
            this.value = value;
        }

        public int getValue()
        {
            return value;
        }

        public override string getString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class DoubleField : Field
    {
        private readonly double value;

        public DoubleField(int tag, double value) : base(tag)
        {
            this.value = value;
        }

        public double getValue()
        {
            return value;
        }

        public override string getString()
        {
            return value.ToString("0.##########", CultureInfo.InvariantCulture);
        }
    }

    public class BooleanField : Field
    {
        private readonly bool value;

        public BooleanField(int tag, bool value) : base(tag)
        {
            this.value = value;
        }

        /// <summary>
        /// This stub has no getValue, unlike the QuickFix .NET BooleanField, which returns its bool
        /// through getValue.
        /// </summary>
        public override string getString()
        {
            return value ? "Y" : "N";
        }
    }

    public class UtcTimeStampField : Field
    {
        internal const string Format = "yyyyMMdd-HH:mm:ss.fff";

        private readonly DateTime value;

        public UtcTimeStampField(int tag, DateTime value) : base(tag)
        {
            this.value = value;
        }

        /// <summary>
        /// This stub has no getValue either, unlike the QuickFix .NET UtcTimeStampField, which
        /// returns its DateTime through getValue.
        /// </summary>
        public override string getString()
        {
            return value.ToString(Format, CultureInfo.InvariantCulture);
        }
    }
}
