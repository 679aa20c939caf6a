/*
 * Shows a list of CableTrayObject items in one list box that fills the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace gardano
{
    public class FormProgress : Form
    {
        private IContainer components;

        public FormProgress()
        {
            InitializeComponent();
        }
        private ListBox lboxData;

        private void lboxData_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the list into an array and binds it as the list box data source. With no
        /// DisplayMember set, each item shows its ToString text. A null list throws.
        /// </summary>
        public void FillListBox(List<CableTrayObject> data)
        {
            CableTrayObject[] trays = new CableTrayObject[data.Count];
            data.CopyTo(trays);
            lboxData.DataSource = trays;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list box is anchored on all four sides, so it resizes with the form.
        /// </summary>
        private void InitializeComponent()
        {
            lboxData = new ListBox();
            this.SuspendLayout();
            lboxData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lboxData.FormattingEnabled = true;
            lboxData.ItemHeight = 25;
            lboxData.Location = new System.Drawing.Point(0, 0);
            lboxData.Name = "lboxData";
            lboxData.Size = new System.Drawing.Size(1267, 854);
            lboxData.TabIndex = 3;
            lboxData.SelectedIndexChanged += new EventHandler(lboxData_SelectedIndexChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(12f, 25f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1267, 856);
            this.Controls.Add(lboxData);
            this.Name = "FormProgress";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
