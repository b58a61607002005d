// Stand-in for the maker's settings library (RaltaLia.Settings), written from the program's calls:
// the type converters its settings classes name (enums with translated names limited to the
// item's allowed values; ints and floats formatted and limited by the Validation attribute,
// stepped by the mouse wheel).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace RaltaLia.Settings
{
    /// <summary>A converter whose item the mouse wheel can step (the settings panels call it).</summary>
    public interface IStepConverter
    {
        /// <summary>Adds delta steps (the coarse step when fast, else the fine step), kept within Bottom..Up.</summary>
        void MouseWheel(int delta, int x, int y, bool fast, SettingModifier setting);
    }

    /// <summary>Shows an enum item with translated names: the key of the member's Translation
    /// attribute, else the member's name looked up in the item's Translation resource, else the name.
    /// Lists only the item's AllowedEnumValues when set.</summary>
    public class EnumerationConverter : TypeConverter, ISettingBound
    {
        SettingModifier bound;
        SettingModifier ISettingBound.Modifier { get { return bound; } set { bound = value; } }

        SettingModifier Item(ITypeDescriptorContext context) { return NumericTypeConverter.ItemOf(context, bound); }

        Type EnumType(ITypeDescriptorContext context, object value)
        {
            SettingModifier m = Item(context);
            if (m != null) return m.PropertyType;
            if (context != null && context.PropertyDescriptor != null) return context.PropertyDescriptor.PropertyType;
            return value != null && value.GetType().IsEnum ? value.GetType() : null;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Type t = EnumType(context, null);
            return t == null ? new StandardValuesCollection(new object[0]) : new StandardValuesCollection(Values(t, Item(context)));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || value == null) return base.ConvertTo(context, culture, value, destinationType);
            Type t = EnumType(context, value);
            return t == null ? value.ToString() : Text(t, value, Item(context));
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);
            Type t = EnumType(context, null);
            if (t == null) throw new NotSupportedException("No enum type to convert '" + s + "' to.");
            SettingModifier m = Item(context);
            s = s.Trim();
            foreach (object v in Values(t, m))
                if (string.Equals(Text(t, v, m), s, StringComparison.CurrentCultureIgnoreCase)
                    || string.Equals(Name(t, v), s, StringComparison.OrdinalIgnoreCase))
                    return v;
            throw new FormatException("'" + s + "' is not one of the values allowed for " + (m != null ? m.DisplayName : t.Name) + ".");
        }

        /// <summary>The allowed values of the item, else every distinct value of the enum in declaration order.</summary>
        static object[] Values(Type t, SettingModifier m)
        {
            List<object> list = new List<object>();
            if (m != null && m.AllowedEnumValues != null)
            {
                foreach (object v in m.AllowedEnumValues)
                    if (v != null) list.Add(SettingModifier.Coerce(v, t));
            }
            else
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    object v = f.GetValue(null);
                    if (!list.Contains(v)) list.Add(v);
                }
            }
            return list.ToArray();
        }

        static FieldInfo Field(Type t, object value)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                if (f.GetValue(null).Equals(value)) return f;
            return null;
        }

        static string Name(Type t, object value)
        {
            FieldInfo f = Field(t, SettingModifier.Coerce(value, t));
            return f != null ? f.Name : value.ToString();
        }

        static string Text(Type t, object value, SettingModifier m)
        {
            FieldInfo f = Field(t, SettingModifier.Coerce(value, t));
            if (f == null) return value.ToString();
            TranslationAttribute tr = (TranslationAttribute)Attribute.GetCustomAttribute(f, typeof(TranslationAttribute));
            if (tr != null) return Setting.GetText(t.Assembly, tr.ResourceBaseName, tr.NameKey);
            return m != null && m.ResourceBaseName != null ? m.Text(f.Name) : f.Name;
        }
    }

    /// <summary>Shared part of IntTypeConverter and FloatTypeConverter: text in the item's Validation
    /// format, a typed value outside Bottom..Up refused with an exception (the grid shows its message
    /// and writes nothing), mouse-wheel steps.</summary>
    public abstract class NumericTypeConverter : TypeConverter, IStepConverter, ISettingBound
    {
        SettingModifier bound;
        SettingModifier ISettingBound.Modifier { get { return bound; } set { bound = value; } }
        protected abstract Type NumberType { get; }

        internal static SettingModifier ItemOf(ITypeDescriptorContext context, SettingModifier bound)
        {
            if (context != null)
            {
                SettingPropertyDescriptor spd = context.PropertyDescriptor as SettingPropertyDescriptor;
                if (spd != null) return spd.Modifier;
                Setting s = context.Instance as Setting;
                if (s != null && context.PropertyDescriptor != null) return s[context.PropertyDescriptor.Name];
            }
            return bound;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is IConvertible)) return base.ConvertTo(context, culture, value, destinationType);
            SettingModifier m = ItemOf(context, bound);
            IFormattable n = (IFormattable)Convert.ChangeType(value, NumberType, CultureInfo.InvariantCulture);
            return n.ToString(m != null ? m.Format : null, culture ?? CultureInfo.CurrentCulture);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);
            SettingModifier m = ItemOf(context, bound);
            string what = m != null ? m.DisplayName : NumberType.Name;
            s = s.Trim();
            double d;
            if (!double.TryParse(s, NumberStyles.Float, culture ?? CultureInfo.CurrentCulture, out d)
                && !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw new FormatException("'" + s + "' is not a number (" + what + ").");
            if (NumberType == typeof(int) && d != Math.Floor(d))
                throw new FormatException("'" + s + "' is not a whole number (" + what + ").");
            if (m != null && (m.Bottom != null && d < Convert.ToDouble(m.Bottom) || m.Up != null && d > Convert.ToDouble(m.Up)))
                throw new ArgumentException(what + ": " + s + " is outside the allowed range "
                    + ConvertToString(context, m.Bottom) + " to " + ConvertToString(context, m.Up) + ".");
            return Convert.ChangeType(d, NumberType, CultureInfo.InvariantCulture);
        }

        public void MouseWheel(int delta, int x, int y, bool fast, SettingModifier setting)
        {
            if (setting == null || setting.ReadOnly || delta == 0) return;
            object step = fast ? setting.CoarseStep ?? setting.FineStep : setting.FineStep ?? setting.CoarseStep;
            double old = Convert.ToDouble(setting.Value);
            double v = old + delta * (step != null ? Convert.ToDouble(step) : 1.0);
            if (setting.Bottom != null) v = Math.Max(v, Convert.ToDouble(setting.Bottom));
            if (setting.Up != null) v = Math.Min(v, Convert.ToDouble(setting.Up));
            object n = Convert.ChangeType(v, NumberType, CultureInfo.InvariantCulture);
            if (!n.Equals(Convert.ChangeType(old, NumberType, CultureInfo.InvariantCulture))) setting.Value = n;
        }
    }

    public class IntTypeConverter : NumericTypeConverter
    {
        protected override Type NumberType { get { return typeof(int); } }
    }

    public class FloatTypeConverter : NumericTypeConverter
    {
        protected override Type NumberType { get { return typeof(float); } }
    }
}
