namespace RaltaLia.Instruments.LVChopperCTRL
{
    partial class LVChopperCTRLCautionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelCaution = new RaltaLia.Windows.Forms.LVLabel();
            this.labelMsg = new RaltaLia.Windows.Forms.LVLabel();
            this.buttonOk = new RaltaLia.Windows.Forms.LVButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.lvLanguagePropertyProvider1 = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // labelCaution
            // 
            this.labelCaution.AutoSize = true;
            this.labelCaution.BackColor = System.Drawing.Color.Yellow;
            this.labelCaution.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCaution.Location = new System.Drawing.Point(133, 9);
            this.labelCaution.Name = "labelCaution";
            this.labelCaution.Size = new System.Drawing.Size(101, 25);
            this.labelCaution.TabIndex = 0;
            this.labelCaution.Text = "lvLabel1";
            this.lvLanguagePropertyProvider1.SetTranslationID(this.labelCaution, "Caution");
            // 
            // labelMsg
            // 
            this.labelMsg.Location = new System.Drawing.Point(11, 66);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(344, 67);
            this.labelMsg.TabIndex = 1;
            this.labelMsg.Text = "lvLabel2";
            this.lvLanguagePropertyProvider1.SetTranslationID(this.labelMsg, "CautionMsg");
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(281, 145);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "lvButton1";
            this.lvLanguagePropertyProvider1.SetTranslationID(this.buttonOk, "Ok");
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // LVChopperCTRLCautionForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 181);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelMsg);
            this.Controls.Add(this.labelCaution);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LVChopperCTRLCautionForm";
            this.Text = "LVChopperCTRLCautionForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private RaltaLia.Windows.Forms.LVLabel labelCaution;
        private RaltaLia.Windows.Forms.LVLabel labelMsg;
        private RaltaLia.Windows.Forms.LVButton buttonOk;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider lvLanguagePropertyProvider1;
    }
}
