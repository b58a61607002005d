// Stand-in for the maker's GUI library (RaltaLia.Windows.Forms), written from the program's
// calls: the form bases (LVForm, LVModuleForm, LVConnectionsForm), the module menu that routes
// its items to the form by id, the id and translation-id extender providers, and the plain
// LV controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    /// <summary>A form that is translated when it loads and whenever the language changes.</summary>
    public class LVForm : Form
    {
        static readonly List<WeakReference> live = new List<WeakReference>();
        protected HelpProvider mHelpProvider = new HelpProvider();

        public LVForm()
        {
            lock (live) { live.RemoveAll(w => !w.IsAlive); live.Add(new WeakReference(this)); }
        }

        internal static List<Form> LiveForms()
        {
            var forms = new List<Form>();
            lock (live)
                foreach (WeakReference w in live)
                {
                    Form f = w.Target as Form;
                    if (f != null && !f.IsDisposed) forms.Add(f);
                }
            return forms;
        }

        /// <summary>Called when the language changes (and once on load); derived forms override it and call the base.</summary>
        public virtual void OnTranslate(object sender, EventArgs e) { }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TranslateOnLoad();
        }

        internal virtual void TranslateOnLoad() { LVLanguage.Translate(this); }

        protected override void Dispose(bool disposing)
        {
            lock (live) live.RemoveAll(w => !w.IsAlive || w.Target == this);
            base.Dispose(disposing);
        }
    }

    /// <summary>The base of an instrument's main window: its menu (LVModuleMenu) calls OnMenuItemClick and
    /// OnMenuPopUp with the item's id; once loaded, every window of the program is translated.</summary>
    public class LVModuleForm : LVForm
    {
        /// <summary>Builds the window's panels; derived forms override it.</summary>
        protected virtual void Initialize() { }

        protected virtual void OnMenuItemClick(object sender, EventArgs e) { }
        protected virtual void OnMenuPopUp(object sender, EventArgs e) { }

        internal void RaiseMenuItemClick(object sender, LVModuleMenuEventArgs e) { OnMenuItemClick(sender, e); }
        internal void RaiseMenuPopUp(object sender, LVModuleMenuEventArgs e) { OnMenuPopUp(sender, e); }

        internal override void TranslateOnLoad() { LVLanguage.TranslateAll(); }
    }

    public class LVModuleMenuEventArgs : EventArgs
    {
        public LVModuleMenuEventArgs(string id) { Id = id; }
        public string Id { get; }
    }

    /// <summary>A main menu whose items (given an id by IdProvider) call the owning LVModuleForm.</summary>
    public class LVModuleMenu : MainMenu
    {
        readonly HashSet<MenuItem> hooked = new HashSet<MenuItem>();

        public LVIdPropertyProvider IdProvider { get; set; }

        /// <summary>Hooks Click and Popup of every item, recursively, to the form's OnMenuItemClick / OnMenuPopUp.</summary>
        public void EnableItemEvents() { Hook(MenuItems); }

        void Hook(Menu.MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                if (hooked.Add(item))
                {
                    item.Click += (s, e) => Route(s, false);
                    item.Popup += (s, e) => Route(s, true);
                }
                Hook(item.MenuItems);
            }
        }

        void Route(object item, bool popup)
        {
            LVModuleForm form = GetForm() as LVModuleForm;
            string id = IdProvider == null ? null : IdProvider.GetId(item);
            if (form == null || string.IsNullOrEmpty(id)) return;
            if (popup) form.RaiseMenuPopUp(item, new LVModuleMenuEventArgs(id));
            else form.RaiseMenuItemClick(item, new LVModuleMenuEventArgs(id));
        }
    }

    /// <summary>Gives components (menu items) a string id.</summary>
    [ProvideProperty("Id", typeof(Component))]
    public class LVIdPropertyProvider : Component, IExtenderProvider
    {
        readonly Dictionary<object, string> ids = new Dictionary<object, string>();

        public LVIdPropertyProvider() { }
        public LVIdPropertyProvider(IContainer container) { if (container != null) container.Add(this); }

        public bool CanExtend(object extendee) { return extendee is Component; }
        public string GetId(object component) { string id; return component != null && ids.TryGetValue(component, out id) ? id : null; }
        public void SetId(object component, string id) { if (id == null) ids.Remove(component); else ids[component] = id; }
    }

    /// <summary>Gives components a translation id: their Text is set from the resource key of that id now
    /// (from the calling assembly's Translation.Strings) and again whenever the language changes.</summary>
    [ProvideProperty("TranslationID", typeof(Component))]
    public class LVLanguagePropertyProvider : Component, IExtenderProvider
    {
        readonly Dictionary<object, string> ids = new Dictionary<object, string>();
        ResourceManager ownResources;

        public LVLanguagePropertyProvider() { }
        public LVLanguagePropertyProvider(IContainer container) { if (container != null) container.Add(this); }

        public bool CanExtend(object extendee) { return extendee is Component; }
        public string GetTranslationID(object component) { string id; return component != null && ids.TryGetValue(component, out id) ? id : null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTranslationID(object component, string id)
        {
            if (id == null) { ids.Remove(component); return; }
            ids[component] = id;
            if (ownResources == null) ownResources = LVLanguage.GetTranslateResManager(Assembly.GetCallingAssembly());
            SetText(component, LVLanguage.GetString(ownResources, id));
        }

        /// <summary>Sets the Text of every registered component from rm (or the registering assembly's resources).</summary>
        internal void Translate(ResourceManager rm)
        {
            foreach (KeyValuePair<object, string> entry in new List<KeyValuePair<object, string>>(ids))
                SetText(entry.Key, LVLanguage.GetString(rm ?? ownResources, entry.Value));
        }

        static void SetText(object component, string text)
        {
            if (text == null || (component is Control && ((Control)component).IsDisposed)) return;
            try { LVThreadSafe.SetProperty(component, "Text", text); }
            catch (ArgumentException) { }
        }
    }

    /// <summary>The connections window: a picture (Picture / PictureDiagram) filling the form.</summary>
    public class LVConnectionsForm : LVForm
    {
        readonly LVSmoothImage picture = new LVSmoothImage
        {
            Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = SystemColors.Window, Name = "pictureDiagram"
        };

        public LVConnectionsForm()
        {
            Controls.Add(picture);
            ShowInTaskbar = false;
        }

        public PictureBox PictureDiagram { get { return picture; } }

        public Image Picture
        {
            get { return picture.Image; }
            set { picture.Image = value; }
        }
    }

    /// <summary>A picture box that scales its image with high-quality interpolation.</summary>
    public class LVSmoothImage : PictureBox
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            base.OnPaint(pe);
        }
    }

    public class LVGroupBox : GroupBox { }
    public class LVCheckBox : CheckBox { }
    public class LVLabel : Label { }
    public class LVButton : Button { }
}
