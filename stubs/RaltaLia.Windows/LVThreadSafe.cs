// Stand-in for the maker's GUI library (RaltaLia.Windows.Forms), written from the program's
// calls: LVThreadSafe sets a property of a control (from a value or from a key of a generated
// Strings resource class), marshalling the call to the control's UI thread when needed.
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    public static class LVThreadSafe
    {
        public static void SetText(Control control, string text)
        {
            SetProperty(control, "Text", text);
        }

        /// <summary>Sets the named public property of target (on the UI thread if target is a control).</summary>
        public static void SetProperty(object target, string propertyName, object value)
        {
            Control c = target as Control;
            if (c != null && c.InvokeRequired) { c.Invoke(new Action<object, string, object>(SetProperty), target, propertyName, value); return; }
            PropertyInfo p = FindProperty(target.GetType(), propertyName);
            if (p == null) throw new ArgumentException("No property " + propertyName + " on " + target.GetType().Name);
            if (value != null && !p.PropertyType.IsInstanceOfType(value))
                value = Convert.ChangeType(value, p.PropertyType, CultureInfo.CurrentCulture);
            p.SetValue(target, value, null);
        }

        /// <summary>Sets target.propertyName to the text of key in the resources of resourceSource (a generated
        /// Strings class: its static ResourceManager property), formatted with formatArgs when given.</summary>
        public static void SetPropertyFromResKey(object target, Type resourceSource, string key, string propertyName, params object[] formatArgs)
        {
            Control c = target as Control;
            if (c != null && c.InvokeRequired)
            {
                c.Invoke(new Action<object, Type, string, string, object[]>(SetPropertyFromResKey), target, resourceSource, key, propertyName, formatArgs);
                return;
            }
            PropertyInfo rmProp = resourceSource.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            ResourceManager rm = rmProp == null ? LVLanguage.GetTranslateResManager(resourceSource.Assembly)
                                                : (ResourceManager)rmProp.GetValue(null, null);
            string text = LVLanguage.GetString(rm, key);
            if (text == null) return;
            if (formatArgs != null && Array.Exists(formatArgs, a => a != null))
                text = string.Format(CultureInfo.CurrentCulture, text, formatArgs);
            SetProperty(target, propertyName, text);
        }

        public static void Refresh(Control control)
        {
            if (control.InvokeRequired) control.Invoke(new Action<Control>(Refresh), control);
            else control.Refresh();
        }

        // The most derived declaration wins (a "new" property would make GetProperty ambiguous).
        static PropertyInfo FindProperty(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }
    }
}
