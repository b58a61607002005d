using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.LVChopperCTRL
{
	/// <summary>
	/// Dockable panel of the SCADA view: shows the chopper record, the SCADA values and the 8960
	/// values it is handed, each value with two decimals.
	/// </summary>
	public class LVChopperCTRLScadaPanel : DockContent
	{
		// The five raw floats of the chopper record (LVChopperData); their meaning depends on the
		// function (see LVChopperCTRLGraphicPanel.SetMeterData).
		private static readonly string[] CHOPPER_NAMES = { "Chopper record 1", "Chopper record 2",
			"Chopper record 3", "Chopper record 4", "Chopper record 5" };

		// LVChopperCTRLDataScada.GetAllData: slots 5 to 7 are always zero and not shown.
		private static readonly string[] SCADA_NAMES = { "9063 module index",
			"P (E1,I1) + P (E2,I2) [W]", "Q (E1,I1) + Q (E2,I2) [var]", "P (E3,I3) [W]",
			"P (E1,I1 + E2,I2) - P (E3,I3) [W]" };

		// LVChopperCTRL8960DataScada.GetAllData: seven floats.
		private static readonly string[] NAMES_8960 = { "8960 value 1", "8960 value 2",
			"8960 value 3", "8960 value 4", "8960 value 5", "8960 value 6", "8960 value 7" };

		private Label[] chopperValues;
		private Label[] scadaValues;
		private Label[] values8960;

		public LVChopperCTRLScadaPanel()
		{
			InitializeComponent();
		}

		public void SetMeterData(float[] data)
		{
			ShowValues(new Action<float[]>(SetMeterData), chopperValues, data);
		}

		public void SetMeterDataScada(float[] data)
		{
			ShowValues(new Action<float[]>(SetMeterDataScada), scadaValues, data);
		}

		public void SetMeter8960DataScada(float[] data)
		{
			ShowValues(new Action<float[]>(SetMeter8960DataScada), values8960, data);
		}

		#region Méthodes privées

		/// <summary>
		/// Called from the acquisition threads: the call is posted to the UI thread once the
		/// handle exists (before that, nothing is shown yet and the values are dropped).
		/// </summary>
		private void ShowValues(Action<float[]> caller, Label[] labels, float[] data)
		{
			if (data == null)
				return;

			if (InvokeRequired)
			{
				if (IsHandleCreated)
				{
					BeginInvoke(caller, new object[] { data });
				}
				return;
			}

			for (int i = 0; i < labels.Length && i < data.Length; i++)
			{
				labels[i].Text = data[i].ToString("F2");
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			e.Cancel = true;
			Hide();
		}

		/// <summary>
		/// Adds a title row, then one row (name, value) per name; returns the value labels.
		/// </summary>
		private Label[] AddRows(string title, string[] names)
		{
			Label titleLabel = new Label();
			titleLabel.AutoSize = true;
			titleLabel.Font = new Font(this.Font, FontStyle.Bold);
			titleLabel.Margin = new Padding(3, 10, 3, 3);
			titleLabel.Text = title;
			this.tableValues.Controls.Add(titleLabel, 0, this.tableValues.RowCount++);
			this.tableValues.SetColumnSpan(titleLabel, 2);

			Label[] values = new Label[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				Label name = new Label();
				name.AutoSize = true;
				name.Text = names[i];
				values[i] = new Label();
				values[i].AutoSize = true;
				values[i].Text = "0.00";
				this.tableValues.Controls.Add(name, 0, this.tableValues.RowCount);
				this.tableValues.Controls.Add(values[i], 1, this.tableValues.RowCount++);
			}
			return values;
		}

		#endregion

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableValues;

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez
		/// pas le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableValues = new System.Windows.Forms.TableLayoutPanel();
			this.tableValues.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableValues
			// 
			this.tableValues.AutoScroll = true;
			this.tableValues.ColumnCount = 2;
			this.tableValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
			this.tableValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableValues.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableValues.Location = new System.Drawing.Point(0, 0);
			this.tableValues.Name = "tableValues";
			this.tableValues.Padding = new System.Windows.Forms.Padding(10);
			this.tableValues.RowCount = 0;
			this.tableValues.TabIndex = 0;
			this.chopperValues = AddRows("Chopper", CHOPPER_NAMES);
			this.scadaValues = AddRows("SCADA", SCADA_NAMES);
			this.values8960 = AddRows("8960", NAMES_8960);
			// 
			// LVChopperCTRLScadaPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 340);
			this.Controls.Add(this.tableValues);
			this.Name = "LVChopperCTRLScadaPanel";
			this.ShowInTaskbar = false;
			this.TabText = "SCADA";
			this.Text = "SCADA";
			this.tableValues.ResumeLayout(false);
			this.tableValues.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
