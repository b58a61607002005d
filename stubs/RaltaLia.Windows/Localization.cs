// Stand-in for the maker's localization library (RaltaLia.Localization), written from the
// program's calls: the current language, the translation resources of an assembly
// (its "<namespace>.Translation.Strings" resource) and the re-translation of every registered
// window when the language changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Localization
{
    /// <summary>A window that names the resources its texts are translated from.</summary>
    public interface ITranslatableContainer
    {
        ResourceManager GetRessMgr();
    }

    public static class LVLanguage
    {
        const string SUFFIX = ".Translation.Strings.resources";
        static readonly Dictionary<Assembly, ResourceManager> managers = new Dictionary<Assembly, ResourceManager>();
        static string language;

        /// <summary>Container (window) -> its LVLanguagePropertyProvider.</summary>
        public static Hashtable LanguagePropertyProviderHashtable { get; } = Hashtable.Synchronized(new Hashtable());

        /// <summary>Takes the language from the UI culture and prepares the entry assembly's resources.</summary>
        public static void InitializeResourceManager()
        {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            language = ui.Name == "" ? "en" : ui.Name;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null) GetTranslateResManager(entry);
        }

        public static string GetLanguage()
        {
            return language ?? (Thread.CurrentThread.CurrentUICulture.Name == "" ? "en" : Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>The ResourceManager of the assembly's Translation.Strings resource (null if it has none).</summary>
        public static ResourceManager GetTranslateResManager(Assembly assembly)
        {
            lock (managers)
            {
                ResourceManager rm;
                if (!managers.TryGetValue(assembly, out rm))
                {
                    string baseName = null;
                    foreach (string n in assembly.GetManifestResourceNames())
                        if (n.EndsWith(SUFFIX, StringComparison.Ordinal)) { baseName = n.Substring(0, n.Length - ".resources".Length); break; }
                    managers[assembly] = rm = baseName == null ? null : new ResourceManager(baseName, assembly);
                }
                return rm;
            }
        }

        /// <summary>Sets the UI culture (on the UI thread) and re-translates every registered window.</summary>
        public static void SetLanguage(string code)
        {
            Control ui = FindUiControl();
            if (ui != null && ui.InvokeRequired) { ui.Invoke(new Action<string>(SetLanguage), code); return; }
            CultureInfo culture;
            try { culture = CultureInfo.GetCultureInfo(code); }
            catch (ArgumentException) { Trace.WriteLine("LVLanguage: unknown language " + code); return; }
            language = code;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            TranslateAll();
        }

        /// <summary>Applies the providers' texts, then calls OnTranslate, on every registered container,
        /// every LVForm and every form docked inside them.</summary>
        internal static void TranslateAll()
        {
            foreach (object target in Targets()) ApplyProvider(target);
            foreach (object target in Targets()) CallOnTranslate(target);
        }

        /// <summary>Translates one container: its provider's texts, then its OnTranslate.</summary>
        internal static void Translate(object container)
        {
            ApplyProvider(container);
            CallOnTranslate(container);
        }

        static List<object> Targets()
        {
            var list = new List<object>();
            var seen = new HashSet<object>();
            var roots = new List<object>();
            lock (LanguagePropertyProviderHashtable.SyncRoot) foreach (object k in LanguagePropertyProviderHashtable.Keys) roots.Add(k);
            roots.AddRange(LVForm.LiveForms());
            foreach (Form f in Application.OpenForms) roots.Add(f);
            foreach (object r in roots) Collect(r, list, seen);
            return list;
        }

        static void Collect(object o, List<object> list, HashSet<object> seen)
        {
            if (o == null || !seen.Add(o)) return;
            Control c = o as Control;
            if (c != null && c.IsDisposed) return;
            list.Add(o);
            if (c != null) CollectChildren(c, list, seen);
        }

        static void CollectChildren(Control c, List<object> list, HashSet<object> seen)
        {
            foreach (Control child in c.Controls)
            {
                if (child is Form) Collect(child, list, seen);
                else CollectChildren(child, list, seen);
            }
        }

        static void ApplyProvider(object container)
        {
            LVLanguagePropertyProvider provider = LanguagePropertyProviderHashtable[container] as LVLanguagePropertyProvider;
            if (provider == null) return;
            ResourceManager rm = null;
            try
            {
                rm = container is ITranslatableContainer ? ((ITranslatableContainer)container).GetRessMgr()
                                                         : GetTranslateResManager(container.GetType().Assembly);
            }
            catch (Exception ex) { Trace.WriteLine("LVLanguage: " + ex.Message); }
            provider.Translate(rm);
        }

        static void CallOnTranslate(object target)
        {
            MethodInfo m = target.GetType().GetMethod("OnTranslate", BindingFlags.Public | BindingFlags.Instance, null,
                                                      new[] { typeof(object), typeof(EventArgs) }, null);
            if (m == null) return;
            try { m.Invoke(target, new object[] { target, EventArgs.Empty }); }
            catch (TargetInvocationException ex) { Trace.WriteLine("LVLanguage: OnTranslate of " + target.GetType().Name + ": " + ex.InnerException); }
        }

        static Control FindUiControl()
        {
            lock (LanguagePropertyProviderHashtable.SyncRoot)
                foreach (object k in LanguagePropertyProviderHashtable.Keys)
                    if (k is Control && ((Control)k).IsHandleCreated) return (Control)k;
            foreach (Form f in LVForm.LiveForms()) if (f.IsHandleCreated) return f;
            return null;
        }

        /// <summary>The text of a key, in the current UI culture (null if missing).</summary>
        internal static string GetString(ResourceManager rm, string key)
        {
            if (rm == null || string.IsNullOrEmpty(key)) return null;
            try { return rm.GetString(key, Thread.CurrentThread.CurrentUICulture); }
            catch (MissingManifestResourceException) { return null; }
        }
    }
}
