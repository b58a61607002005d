/*
 * Gives the parent application its remoting entry points. The factory, served as a singleton by
 * InitRemoteService, returns either the running instrument or a proxy around its main form, chosen
 * by the requested interface's name. The proxy passes parent commands on to
 * LVChopperCTRLModuleForm. Table, language and package calls move to the form's UI thread with
 * Invoke when they arrive on a remoting thread. After Invoke, ref results are copied back out of
 * the parameter array.
 */
namespace RaltaLia.Instruments.LVChopperCTRL
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    using RaltaLia.AcqInterfaces;
    using RaltaLia.Localization;
    using RaltaLia.LVDacEms.LVEmsCommon;
    using RaltaLia.Windows.Forms;

    /// <summary>
    /// Summary description for LVChopperCTRLFactory.
    /// </summary>
    public class LVChopperCTRLFactory : LVAppFactory
    {
		public LVChopperCTRLFactory()
		{
		}

        /// <summary>
        /// Retourne une instance du type spécifié
        /// </summary>
        /// <param name="interfaceType">Type de l'interface à retourner</param>
        public override object CreateInstance(Type interfaceType, object[] args)
        {
            // nom de l'interface 
            string name = interfaceType.Name;

            // objet retourné
            object ret = null;

            // créer l'instance de l'interface
            switch (name)
            {
                // Matched by the short interface name only, so the namespace is not checked.
                case "IInstrument":
                    ret = LVChopperCTRL.GetApp();
                    break;
                case "IWindowsFormProxy":
                    // If the instrument has no main form yet, null is returned instead of a proxy.
                    Form f = LVChopperCTRL.GetApp().MainForm;
                    if (f != null)
                        ret = new LVChopperCTRLFormProxy(f);
                    break;
                default:
                    // Any other interface name throws, and the parent sees the error.
                    throw new Exception("Le type " + interfaceType.FullName + " n'est pas connu de " + GetType().FullName);
            }
            return ret;
        }
    }

    internal class LVChopperCTRLFormProxy : LVAppFormProxy
    {
        public LVChopperCTRLFormProxy(Form f)
            : base(f)
        {
        }

        public override void Close()
        {
            ((LVChopperCTRLModuleForm) this.mInstrumentMainForm).releaseParent();
            this.mInstrumentMainForm.Close();
        }

        public override void SetLanguage(string language)
        {
            if (this.mInstrumentMainForm.InvokeRequired)
            {
                // The method runs again on the UI thread, where InvokeRequired is false and the
                // else branch does the work.
                this.mInstrumentMainForm.Invoke(new SetLanguageGoodThread(SetLanguage), new Object[] { language });
            }
            else
            {
                //ne pas permettre le changement de langue en phase de Close
                if (!this.mInstrumentIsClosing)
                {
                    // The language change is skipped once the instrument is closing.
                    LVLanguage.SetLanguage(language);
                    // The chosen language is stored in the first application setting.
                    LVChopperCTRL.GetApp().Settings[0].Value = language;
                }
            }
        }

        public override void GetTableSetting(
            ref string instrument,
            ref string instrumentName,
            ref ArrayList setting
            )
        {
            if (this.mInstrumentMainForm.InvokeRequired)
            {
                // Invoke passes this array as the arguments, and ref values written by the call
                // land back in it. That is why the three values are read back afterwards.
                Object[] parameters = new Object[] { instrument, instrumentName, setting };
                this.mInstrumentMainForm.Invoke(new GetTableSettingThreadSafe(GetTableSetting), parameters);
                instrument = (string)parameters[0];
                instrumentName = (string)parameters[1];
                setting = (ArrayList)parameters[2];
            }
            else
            {
                ((LVChopperCTRLModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
            }
        }

        public override void GetTableData(ref ArrayList data)
        {

            if (this.mInstrumentMainForm.InvokeRequired)
            {
                // Uses the same round trip as GetTableSetting: the filled list comes back through
                // parameters[0].
                Object[] parameters = new Object[] { data };
                this.mInstrumentMainForm.Invoke(new GetTableDataThreadSafe(GetTableData), parameters);
                data = (ArrayList)parameters[0];
            }
            else
            {
                ((LVChopperCTRLModuleForm)mInstrumentMainForm).GetTableData(ref data);
            }
        }

        /// <summary>
        /// Unlike the table methods, GetSettings and SetSettings run on the calling thread without
        /// Invoke.
        /// </summary>
        public override IEmsSerializable GetSettings()
        {
            LVChopperCTRLModule appModule = LVChopperCTRL.GetApp().Module;
            var serializable = new LVChopperCtrlSerializable();
            LVChopperCTRLSettings GUISettings = ((LVChopperCTRLModuleForm)mInstrumentMainForm).SettingsChopper;
            appModule.GetSettings(ref serializable, GUISettings);
            return serializable;
        }

        public override void SetSettings(IEmsSerializable chopperDeserialize, string daiVersion)
        {
            LVChopperCTRLModule appModule = LVChopperCTRL.GetApp().Module;
            LVChopperCTRLSettings GUISettings = ((LVChopperCTRLModuleForm)mInstrumentMainForm).SettingsChopper;
            // The cast throws if the parent sends anything other than an
            // LVChopperCtrlSerializable.
            appModule.SetSettings((LVChopperCtrlSerializable)chopperDeserialize, GUISettings);
        }

        public override void AvailablePackages(int[] packages9063, int packages8960)
        {
            if (this.mInstrumentMainForm.InvokeRequired)
            {
                // The two package arguments are passed unchanged to the form on its UI thread.
                this.mInstrumentMainForm.Invoke(new AvailablePackagesThreadSafe(AvailablePackages), new Object[] { packages9063, packages8960 });
            }
            else
            {
                ((LVChopperCTRLModuleForm)mInstrumentMainForm).AvailablePackages(packages9063, packages8960);
            }
        }

        /// <summary>
        /// This and the calls below go straight to the form or its settings, on the calling thread.
        /// </summary>
        public override void StopChopper()
        {
            ((LVChopperCTRLModuleForm) this.mInstrumentMainForm).StopChopper();
        }

        public override void ReconnectChopper()
        {
            ((LVChopperCTRLModuleForm) this.mInstrumentMainForm).ReconnectChopper();
        }

        public override void SetACNetwork(LVEmsGlobal.ACNetwork network)
        {
            ((LVChopperCTRLModuleForm) this.mInstrumentMainForm).SetACNetwork(network);
        }

        public override void Set8960NotAvailable()
        {
            ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).DiagramPanel.Set8960NotAvailable();
        }

        public override void Set8960Available()
        {
            ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).DiagramPanel.Set8960Available();
        }

        /// <summary>
        /// moduleIndex is forwarded to the settings to record which DAI module is open.
        /// </summary>
        public override void SetDAIOpened(int moduleIndex)
        {
            ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).SettingsChopper.SetDAIOpened(moduleIndex);
        }

        public override void SetDAIClosed()
        {
            ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).SettingsChopper.SetDAIClosed();
        }

        public override void SetConnectionState(string serialNumber, LVEmsGlobal.ConnectionState state)
        {
            ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).SetConnectionState(serialNumber, state);
        }

        public override LVEmsGlobal.ConnectionState GetConnectionState()
        {
            // Returns the module form's current connection state on the calling thread.
            return ((LVChopperCTRLModuleForm)this.mInstrumentMainForm).GetConnectionState();
        }
    }
}
