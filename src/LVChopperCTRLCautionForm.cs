/*
 * Dialog that shows a caution heading, a message and one button. Each text property setter goes
 * through LVThreadSafe.SetProperty with the property name "Text", while each getter reads Text
 * directly. Clicking the button closes the form.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVChopperCTRL
{
    public partial class LVChopperCTRLCautionForm : Form
    {
        public LVChopperCTRLCautionForm()
        {
            // Must run before any property is used, because the properties dereference
            // labelCaution, labelMsg and buttonOk, which are created here.
            this.InitializeComponent();
        }

        /// <summary>
        /// Titre de la fenetre
        /// </summary>
        public string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                // The helper receives the property by name, so "Text" must match the Control
                // property exactly.
                LVThreadSafe.SetProperty(this, "Text", value);
            }
        }

        /// <summary>
        /// Texte pour le caution
        /// </summary>
        public string Caution
        {
            get
            {
                return this.labelCaution.Text;
            }
            set
            {
                LVThreadSafe.SetProperty(this.labelCaution, "Text", value);
            }
        }

        /// <summary>
        /// Message
        /// </summary>
        public string Message
        {
            get
            {
                return this.labelMsg.Text;
            }
            set
            {
                LVThreadSafe.SetProperty(this.labelMsg, "Text", value);
            }
        }

        /// <summary>
        /// Texte pour l'autre bouton (OK)
        /// </summary>
        public string Ok
        {
            get
            {
                return this.buttonOk.Text;
            }
            set
            {
                LVThreadSafe.SetProperty(this.buttonOk, "Text", value);
            }
        }

        private void OnOkButtonClick(object sender, EventArgs e)
        {
            // Enter also reaches this handler, because InitializeComponent sets buttonOk as the
            // AcceptButton.
            this.Close();
        }

    }
}
