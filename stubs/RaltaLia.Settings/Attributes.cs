// Stand-in for the maker's settings library (RaltaLia.Settings), written from the program's calls:
// the attributes its settings classes put on their properties (and on enum members).
using System;

namespace RaltaLia.Settings
{
    /// <summary>Where an item's texts come from: resource base name (looked up in the assembly that
    /// declares the settings class or the enum), category key and its order (higher first), name key
    /// and description key. The two-argument form names an enum member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string resourceBaseName, int order, string categoryKey, string nameKey, string descriptionKey)
        {
            ResourceBaseName = resourceBaseName;
            Order = order;
            CategoryKey = categoryKey;
            NameKey = nameKey;
            DescriptionKey = descriptionKey;
        }

        public TranslationAttribute(string resourceBaseName, string nameKey) : this(resourceBaseName, 0, null, nameKey, null) { }

        public string ResourceBaseName { get; private set; }
        public int Order { get; private set; }
        public string CategoryKey { get; private set; }
        public string NameKey { get; private set; }
        public string DescriptionKey { get; private set; }
    }

    /// <summary>Coarse and fine steps of a numeric item (mouse wheel with and without Ctrl, knobs).</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class StepAttribute : Attribute
    {
        public StepAttribute(object coarse, object fine)
        {
            Coarse = coarse;
            Fine = fine;
        }

        public object Coarse { get; private set; }
        public object Fine { get; private set; }
    }

    /// <summary>Limits and display format of a numeric item. The grid refuses a typed value outside
    /// Min..Max; the program may change the limits at run time (SettingModifier.Bottom/Up).</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ValidationAttribute : Attribute
    {
        /// <param name="flag">Stored as given; every call in the program passes false and nothing reads it.</param>
        public ValidationAttribute(Type type, object min, object max, string format, bool flag)
        {
            Type = type;
            Min = min;
            Max = max;
            Format = format;
            Flag = flag;
        }

        public Type Type { get; private set; }
        public object Min { get; private set; }
        public object Max { get; private set; }
        public string Format { get; private set; }
        public bool Flag { get; private set; }
    }
}
