// Stand-in for the maker's settings library (RaltaLia.Settings), written from the program's calls:
// Setting (base of the settings classes, shown in a PropertyGrid), its items (SettingModifier),
// the change event and StartStopStatus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
    public delegate void SettingsHandler(object sender, SettingEventArgs args);

    public class SettingEventArgs : EventArgs
    {
        public SettingEventArgs(SettingModifier setting) { Setting = setting; }

        /// <summary>The item that was written.</summary>
        public SettingModifier Setting { get; private set; }
    }

    public enum StartStopStatus
    {
        Stop = 0,
        Start = 1,
        StartRequest = 2,
    }

    /// <summary>
    /// Base of a settings class: each public property is an item, reached with this["Name"].
    /// As a PropertyGrid's SelectedObject it shows the visible items with their translated names,
    /// descriptions and categories (see GetProperties); writes go through SettingModifier.Value.
    /// </summary>
    public class Setting : ICustomTypeDescriptor
    {
        readonly Dictionary<string, SettingModifier> items = new Dictionary<string, SettingModifier>();
        [ThreadStatic] static int writeDepth;

        /// <summary>Raised once after a write and the change handlers it set off, and after Translate:
        /// the panels refresh their grid.</summary>
        public event EventHandler RefreshNotification;

        /// <summary>The item of the public property of that name, created on first use.</summary>
        public SettingModifier this[string name]
        {
            get
            {
                lock (items)
                {
                    SettingModifier item;
                    if (!items.TryGetValue(name, out item))
                    {
                        PropertyInfo p = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                        if (p == null || !p.CanRead || p.GetIndexParameters().Length != 0)
                            throw new ArgumentException(GetType().Name + " has no setting named '" + name + "'.", "name");
                        item = new SettingModifier(this, p);
                        items.Add(name, item);
                    }
                    return item;
                }
            }
        }

        /// <summary>Text of key in the resource baseName of assembly (current UI culture); the key itself when missing.</summary>
        public static string GetText(Assembly assembly, string resourceBaseName, string key)
        {
            if (string.IsNullOrEmpty(key)) return key;
            if (assembly == null || string.IsNullOrEmpty(resourceBaseName)) return key;
            string cacheKey = assembly.FullName + "|" + resourceBaseName;
            ResourceManager rm;
            lock (managers)
            {
                if (!managers.TryGetValue(cacheKey, out rm))
                    managers[cacheKey] = rm = new ResourceManager(resourceBaseName, assembly);
            }
            try { return rm.GetString(key, CultureInfo.CurrentUICulture) ?? key; }
            catch (MissingManifestResourceException) { return key; }
        }
        static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        /// <summary>Translates every item's name, description and category from its keys in the
        /// current UI culture (texts given with SetDisplayName/SetDescription stay until set again).</summary>
        public void Translate()
        {
            foreach (SettingModifier item in Items()) item.Translate();
            OnRefreshNotification();
        }

        /// <summary>Sends one item to the hardware; the settings classes override it.</summary>
        public virtual void WriteSetting(string name) { }

        /// <summary>Sends every item (WriteSetting for each).</summary>
        public virtual void WriteAllSettings()
        {
            foreach (SettingModifier item in Items()) WriteSetting(item.Name);
        }

        /// <summary>The items of every readable public property, in declaration order.</summary>
        internal List<SettingModifier> Items()
        {
            List<SettingModifier> list = new List<SettingModifier>();
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.GetIndexParameters().Length == 0) list.Add(this[p.Name]);
            return list;
        }

        internal void AfterWrite(SettingModifier item)
        {
            writeDepth++;
            try { item.RaiseSettingsChanged(); }
            finally
            {
                // Only the outermost write (after all the handlers it set off) asks for a refresh.
                if (--writeDepth == 0) OnRefreshNotification();
            }
        }

        void OnRefreshNotification()
        {
            EventHandler h = RefreshNotification;
            if (h != null) h(this, EventArgs.Empty);
        }

        #region ICustomTypeDescriptor: the grid sees the visible items

        public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

        /// <summary>One descriptor per visible item (the grid's Browsable filter is met by all of them).</summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (SettingModifier item in Items())
                if (item.Visible) list.Add(new SettingPropertyDescriptor(item));
            return new PropertyDescriptorCollection(list.ToArray(), true);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion
    }

    /// <summary>One item of a Setting: the public property of that name, with its grid state.</summary>
    public class SettingModifier
    {
        readonly Setting owner;
        readonly PropertyInfo property;
        readonly string resourceBaseName;
        string nameKey, descriptionKey, categoryKey;
        string displayName, description, category, displayNameSet, descriptionSet;
        bool translated;
        object bottom, up, defaultValue;
        TypeConverter converter;

        internal SettingModifier(Setting owner, PropertyInfo property)
        {
            this.owner = owner;
            this.property = property;
            TranslationAttribute tr = Attr<TranslationAttribute>();
            if (tr != null)
            {
                resourceBaseName = tr.ResourceBaseName;
                nameKey = tr.NameKey;
                descriptionKey = tr.DescriptionKey;
                categoryKey = tr.CategoryKey;
                CategoryOrder = tr.Order;
            }
            BrowsableAttribute b = Attr<BrowsableAttribute>();
            Visible = b == null || b.Browsable;
            ReadOnlyAttribute ro = Attr<ReadOnlyAttribute>();
            ReadOnly = !property.CanWrite || ro != null && ro.IsReadOnly;
            ValidationAttribute v = Attr<ValidationAttribute>();
            if (v != null)
            {
                Format = v.Format;
                bottom = ToPropertyType(v.Min);
                up = ToPropertyType(v.Max);
            }
            StepAttribute s = Attr<StepAttribute>();
            if (s != null)
            {
                CoarseStep = ToPropertyType(s.Coarse);
                FineStep = ToPropertyType(s.Fine);
            }
            DefaultValueAttribute d = Attr<DefaultValueAttribute>();
            if (d != null) defaultValue = ToPropertyType(d.Value);
            TypeConverterAttribute tc = Attr<TypeConverterAttribute>();
            Type converterType = tc == null ? null
                : Type.GetType(tc.ConverterTypeName, false) ?? typeof(Setting).Assembly.GetType(tc.ConverterTypeName.Split(',')[0]);
            TypeConverter = converterType ?? TypeDescriptor.GetConverter(property.PropertyType).GetType();
        }

        T Attr<T>() where T : Attribute { return (T)Attribute.GetCustomAttribute(property, typeof(T)); }

        /// <summary>Raised after each write of Value (sender: this item).</summary>
        public event SettingsHandler SettingsChanged;

        public string Name { get { return property.Name; } }
        public string PropertyName { get { return property.Name; } }
        internal Type PropertyType { get { return property.PropertyType; } }
        internal Setting Owner { get { return owner; } }

        /// <summary>Reads or writes the property; a write raises SettingsChanged.</summary>
        public object Value
        {
            get { return property.GetValue(owner, null); }
            set
            {
                property.SetValue(owner, Coerce(value, property.PropertyType), null);
                owner.AfterWrite(this);
            }
        }

        internal void RaiseSettingsChanged()
        {
            SettingsHandler h = SettingsChanged;
            if (h != null) h(this, new SettingEventArgs(this));
        }

        /// <summary>Whether the grid shows the item (starts from the Browsable attribute).</summary>
        public bool Visible { get; set; }
        /// <summary>Whether the grid lets the user edit it.</summary>
        public bool ReadOnly { get; set; }

        /// <summary>The name shown: the text given to SetDisplayName, else the translation of NameKey.</summary>
        public string DisplayName
        {
            get
            {
                if (displayNameSet != null) return displayNameSet;
                EnsureTranslated();
                return displayName;
            }
        }

        internal string Description
        {
            get
            {
                if (descriptionSet != null) return descriptionSet;
                EnsureTranslated();
                return description;
            }
        }

        internal string Category { get { EnsureTranslated(); return category; } }
        internal int CategoryOrder { get; private set; }

        public void SetDisplayName(string text) { displayNameSet = text; }
        public void SetDescription(string text) { descriptionSet = text; }

        /// <summary>Name key in the Translation resource; setting it re-translates the name.</summary>
        public string NameKey
        {
            get { return nameKey; }
            set { nameKey = value; displayNameSet = null; Translate(); }
        }

        /// <summary>Description key in the Translation resource; setting it re-translates the description.</summary>
        public string DescriptionKey
        {
            get { return descriptionKey; }
            set { descriptionKey = value; descriptionSet = null; Translate(); }
        }

        /// <summary>Moves the item to another category: its text now, its key for later translations, its order.</summary>
        public void ChangeCategory(string text, string key, int order)
        {
            EnsureTranslated();
            category = text;
            categoryKey = key;
            CategoryOrder = order;
        }

        /// <summary>Enum values offered by the grid (null: all of them).</summary>
        public object[] AllowedEnumValues { get; set; }

        /// <summary>Lowest value the grid accepts (from the Validation attribute; null: none).</summary>
        public object Bottom { get { return bottom; } set { bottom = ToPropertyType(value); } }
        /// <summary>Highest value the grid accepts (from the Validation attribute; null: none).</summary>
        public object Up { get { return up; } set { up = ToPropertyType(value); } }
        public object CoarseStep { get; private set; }
        public object FineStep { get; private set; }
        public object DefaultValue { get { return defaultValue; } set { defaultValue = ToPropertyType(value); } }
        /// <summary>Display and parse format (from the Validation attribute).</summary>
        internal string Format { get; private set; }

        /// <summary>Type of the item's converter (from its TypeConverter attribute).</summary>
        public Type TypeConverter { get; private set; }

        /// <summary>The item's converter, bound to this item (limits, format, allowed values).</summary>
        public TypeConverter Converter
        {
            get
            {
                if (converter == null)
                {
                    ConstructorInfo withType = TypeConverter.GetConstructor(new[] { typeof(Type) });
                    converter = withType != null ? (TypeConverter)withType.Invoke(new object[] { property.PropertyType })
                                                 : (TypeConverter)Activator.CreateInstance(TypeConverter);
                    ISettingBound bound = converter as ISettingBound;
                    if (bound != null) bound.Modifier = this;
                }
                return converter;
            }
        }

        internal string ResourceBaseName { get { return resourceBaseName; } }
        internal Assembly ResourceAssembly { get { return property.DeclaringType.Assembly; } }

        internal string Text(string key)
        {
            return Setting.GetText(ResourceAssembly, resourceBaseName, key);
        }

        internal void Translate()
        {
            displayName = string.IsNullOrEmpty(nameKey) ? Name : Text(nameKey);
            description = string.IsNullOrEmpty(descriptionKey) ? "" : Text(descriptionKey);
            category = string.IsNullOrEmpty(categoryKey) ? null : Text(categoryKey);
            translated = true;
        }

        void EnsureTranslated()
        {
            if (!translated) Translate();
        }

        object ToPropertyType(object value)
        {
            Type t = property.PropertyType;
            return t.IsEnum ? value : Coerce(value, t);
        }

        /// <summary>Converts value to type t when it is of another type (an int for a float item, a number for an enum).</summary>
        internal static object Coerce(object value, Type t)
        {
            if (value == null || t.IsInstanceOfType(value)) return value;
            if (t.IsEnum)
                return value is string ? Enum.Parse(t, (string)value) : Enum.ToObject(t, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
                return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            return value;
        }
    }

    /// <summary>Implemented by the converters that belong to one item (set when the item creates them).</summary>
    internal interface ISettingBound
    {
        SettingModifier Modifier { get; set; }
    }

    /// <summary>What the grid sees of an item: its current name, description, category (prefixed by
    /// one zero-width space per order step: Mono's grid sorts categories by text, and a longer prefix
    /// sorts first, so higher orders come first while the label looks unchanged), read-only state and
    /// converter; writes go through SettingModifier.Value.</summary>
    internal sealed class SettingPropertyDescriptor : PropertyDescriptor
    {
        [ThreadStatic] internal static int GridWriteDepth;
        /// <summary>Called once when the grid's outermost write is over.</summary>
        [ThreadStatic] internal static Action WriteOver;
        readonly SettingModifier item;

        public SettingPropertyDescriptor(SettingModifier item) : base(item.Name, BuildAttributes(item))
        {
            this.item = item;
        }

        static Attribute[] BuildAttributes(SettingModifier item)
        {
            List<Attribute> list = new List<Attribute>();
            PropertyInfo p = item.Owner.GetType().GetProperty(item.Name, BindingFlags.Public | BindingFlags.Instance);
            foreach (Attribute a in Attribute.GetCustomAttributes(p, true))
                if (!(a is BrowsableAttribute || a is ReadOnlyAttribute || a is CategoryAttribute || a is DescriptionAttribute
                      || a is DisplayNameAttribute || a is TypeConverterAttribute || a is DefaultValueAttribute))
                    list.Add(a);
            list.Add(new BrowsableAttribute(item.Visible));
            list.Add(new ReadOnlyAttribute(item.ReadOnly));
            if (item.Category != null) list.Add(new CategoryAttribute(CategoryText(item)));
            list.Add(new DisplayNameAttribute(item.DisplayName));
            list.Add(new DescriptionAttribute(item.Description ?? ""));
            list.Add(new TypeConverterAttribute(item.TypeConverter));
            if (item.DefaultValue != null) list.Add(new DefaultValueAttribute(item.DefaultValue));
            return list.ToArray();
        }

        static string CategoryText(SettingModifier item)
        {
            string c = item.Category;
            if (c == null) return null;
            return new string('\u200B', Math.Max(0, item.CategoryOrder)) + c;
        }

        internal SettingModifier Modifier { get { return item; } }
        public override Type ComponentType { get { return item.Owner.GetType(); } }
        public override Type PropertyType { get { return item.PropertyType; } }
        public override bool IsReadOnly { get { return item.ReadOnly; } }
        public override bool IsBrowsable { get { return item.Visible; } }
        public override string DisplayName { get { return item.DisplayName; } }
        public override string Description { get { return item.Description; } }
        public override string Category { get { return CategoryText(item); } }
        public override TypeConverter Converter { get { return item.Converter; } }

        public override object GetValue(object component) { return item.Value; }

        public override void SetValue(object component, object value)
        {
            GridWriteDepth++;
            try { item.Value = value; }
            finally
            {
                if (--GridWriteDepth == 0 && WriteOver != null)
                {
                    Action over = WriteOver;
                    WriteOver = null;
                    over();
                }
            }
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component)
        {
            return !item.ReadOnly && item.DefaultValue != null && !item.DefaultValue.Equals(item.Value);
        }

        public override void ResetValue(object component) { SetValue(component, item.DefaultValue); }

        public override bool ShouldSerializeValue(object component)
        {
            return item.DefaultValue == null || !item.DefaultValue.Equals(item.Value);
        }
    }
}
