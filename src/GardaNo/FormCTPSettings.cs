/*
 * A settings dialog where the user picks one ObjectData entry for each of six settings: object
 * key, cable trays, tray covers, support step, partitions and F5 assemblies. The caller first
 * passes two lists of ObjectData to FillComboboxes. That method binds each drop-down to its own
 * array copy, showing Name and using GuidS as the value. The six string properties then carry the
 * choices in and out as GuidS strings: setters look the string up in the bound array and select
 * that entry, and getters read the selected value back. When the form is shown with ShowDialog,
 * the OK and Cancel buttons close it with DialogResult.OK or Cancel, after which the caller reads
 * the properties.
 */
using Renga;
using System;
using System.Collections.Generic;
using System.Windows;


namespace gardano
{
    public class FormCTPSettings : System.Windows.Forms.Form   
    {
        private List<ObjectData> stylesArray;
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblCabletray;
        private System.Windows.Forms.ComboBox cmbCabletray;
        private System.Windows.Forms.Label lblTrayCovers;
        private System.Windows.Forms.ComboBox cmbTrayCovers;
        private System.Windows.Forms.Label lblTrayPartitions;
        private System.Windows.Forms.ComboBox cmbTrayPartitions;
        private System.Windows.Forms.Label lblSupports;
        private System.Windows.Forms.ComboBox cmbSupports;
        private System.Windows.Forms.Label lblPropertyKey;
        private System.Windows.Forms.ComboBox cmbPropertyKey;
        private System.Windows.Forms.Label lblAssemblyF5;
        private System.Windows.Forms.ComboBox cmbAssemblyF5;

        /// <summary>
        /// Builds the controls only; every list stays empty until FillComboboxes is called.
        /// </summary>
        public FormCTPSettings()
        {
            InitializeComponent();
           
        }

        /// <summary>
        /// Each combo box gets its own array so that it has a separate currency manager in the
        /// form's BindingContext; boxes bound to one shared list would all move their selection
        /// together. The setters search these arrays, so the arrays are null until FillComboboxes
        /// runs.
        /// </summary>
        private ObjectData[] CTsarray { get; set; }
        private ObjectData[] PKsarray { get; set; }
        private ObjectData[] CPsarray { get; set; }
        private ObjectData[] SPsarray { get; set; }
        private ObjectData[] AF5sarray { get; set; }

        private ObjectData[] PPsarray { get; set; }

        /// <summary>
        /// Runs on the form's Load event. On a primary screen taller than 1080 pixels, it enlarges
        /// only the six combo boxes' font, by a factor of height/1080. For example, a 2160-pixel
        /// screen gives a scale of 2.0 and a 16-point font. Screens of 1080 pixels or less keep the
        /// designer font.
        /// </summary>
        private void FormCTPSettings_Load(object sender, EventArgs e)
        {

            System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int screenHeight = screen.Height;
            if (screenHeight > 1080) //расчет коэффициента масштабирования шрифта для больших экранов
            {
                float fontScale = screenHeight / 1080f;
                cmbCabletray.Font = new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
                cmbPropertyKey.Font = new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
                cmbTrayCovers.Font = new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
                cmbTrayPartitions.Font = new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
                cmbSupports.Font= new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
                cmbAssemblyF5.Font = new System.Drawing.Font("Arial Unicode MS", 8 * fontScale);
            }
        }

        /// <summary>
        /// Returns the GuidS of the selected cable tray entry. Because ValueMember is GuidS,
        /// SelectedValue normally arrives as that string; the ObjectData branch covers a box bound
        /// without a value member. An empty string means nothing is selected.
        /// </summary>
        public string CabletrayPropertyIdS //Guid
        {
            get
            {
                var x = cmbCabletray.SelectedValue;
                if (x != null) 
                {
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }

                }
                else
                {
                    return "";
                }
            }
            // Selects the first entry whose GuidS equals the given string, using an ordinal,
            // case-sensitive comparison; an unknown or empty string leaves the current selection
            // unchanged. FillComboboxes must have run first, since Array.Find throws on a null
            // array.
            set //Guid
            {
                ObjectData founddata = Array.Find(CTsarray, x => x.GuidS == value);
            
                if (founddata!=null)
                {
                    // The combo box items come from this same array, so the object returned by
                    // Array.Find is present in the item list.
                    int selecteditem = cmbCabletray.Items.IndexOf(founddata);
                    cmbCabletray.SelectedIndex=selecteditem;
                }
            }
        }

        /// <summary>
        /// Same pattern as CabletrayPropertyIdS, for the object key list backed by PKsarray.
        /// </summary>
        public string KeyPropertyIdS //Guid
        {
            get
            {
                var x = cmbPropertyKey.SelectedValue;
                if (x != null) 
                { 
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }
                 
                }
                else
                {
                    return "";
                }
            }
            set //Guid
            {
                ObjectData founddata = Array.Find(PKsarray, x => x.GuidS == value);

                if (founddata != null)
                {
                    int selecteditem = cmbPropertyKey.Items.IndexOf(founddata);
                    cmbPropertyKey.SelectedIndex = selecteditem;
                }
            }
        }

        /// <summary>
        /// Same pattern, for the tray cover list backed by CPsarray.
        /// </summary>
        public string CoversPropertyIdS //Guid
        {
            get
            {
                var x = cmbTrayCovers.SelectedValue;
                if (x != null) 
                { 
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }
                   
                }
                else
                {
                    return "";
                }
            }
            set //Guid
            {
                ObjectData founddata = Array.Find(CPsarray, x => x.GuidS == value);

                if (founddata != null)
                {
                    int selecteditem = cmbTrayCovers.Items.IndexOf(founddata);
                    cmbTrayCovers.SelectedIndex = selecteditem;
                }
            }
        }

        /// <summary>
        /// Same pattern, for the partitions list backed by PPsarray, which is filled from objdata.
        /// </summary>
        public string PartitionsPropertyIdS //Guid
        {
            get
            {
                var x = cmbTrayPartitions.SelectedValue;
                if (x != null) 
                { 
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }
                  
                }
                else
                {
                    return "";
                }
            }
            set //Guid
            {
                ObjectData founddata = Array.Find(PPsarray, x => x.GuidS == value);

                if (founddata != null)
                {
                    int selecteditem = cmbTrayPartitions.Items.IndexOf(founddata);
                    cmbTrayPartitions.SelectedIndex = selecteditem;
                }
            }
        }

        /// <summary>
        /// Same pattern, for the support step list backed by SPsarray, which is filled from
        /// objdata.
        /// </summary>
        public string SupportsStepPropertyIdS //Guid
        {
            get
            {
                var x = cmbSupports.SelectedValue;
                if (x !=null) 
                { 
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }
                   
                }
                else
                {
                    return "";
                }
            }
            set //Guid
            {
                ObjectData founddata = Array.Find(SPsarray, x => x.GuidS == value);

                if (founddata != null)
                {
                    int selecteditem = cmbSupports.Items.IndexOf(founddata);
                    cmbSupports.SelectedIndex = selecteditem;
                }
            }
        }

        /// <summary>
        /// Same pattern, for the F5 assembly list backed by AF5sarray.
        /// </summary>
        public string AssemblingPropertyIdS //Guid
        {
            get
            {
                var x = cmbAssemblyF5.SelectedValue;
                if (x != null) 
                { 
                    if (x is ObjectData)
                    {
                        return (x as ObjectData).GuidS;
                    }
                    else
                    {
                        return (string)x;
                    }
                  
                }
                else
                {
                    return "";
                }
            }
            set //Guid
            {
                ObjectData founddata = Array.Find(AF5sarray, x => x.GuidS == value);

                if (founddata != null)
                {
                    int selecteditem = cmbAssemblyF5.Items.IndexOf(founddata);
                    cmbAssemblyF5.SelectedIndex = selecteditem;
                }
            }
        }

        /// <summary>
        /// Binds one combo box to an array. DataSource is set first, then Name becomes the shown
        /// text and GuidS becomes the value that SelectedValue returns, which the property getters
        /// rely on.
        /// </summary>
        public void FillComboboxData(List<ObjectData> pdata, System.Windows.Forms.ComboBox cmbBox, ObjectData[] sourcearray)
        {
            cmbBox.DataSource = sourcearray;
            cmbBox.DisplayMember = "Name";
            cmbBox.ValueMember = "GuidS";
        }
        /// <summary>
        /// Must be called before setting any of the ID properties. The key, cable tray, cover and
        /// assembly arrays are copies of styledata, and the supports and partitions arrays are
        /// copies of objdata. CopyTo copies element references, so all arrays point at the same
        /// ObjectData objects while each remains a separate list.
        /// </summary>
        public void FillComboboxes(List<ObjectData> styledata, List<ObjectData> objdata)
        {
            PKsarray = new ObjectData[styledata.Count];
            styledata.CopyTo(PKsarray, 0);
            FillComboboxData(styledata, cmbPropertyKey, PKsarray);

            CTsarray = new ObjectData[styledata.Count];
            styledata.CopyTo(CTsarray, 0);
            FillComboboxData(styledata, cmbCabletray, CTsarray);

            CPsarray = new ObjectData[styledata.Count];
            styledata.CopyTo(CPsarray, 0);
            FillComboboxData(styledata, cmbTrayCovers, CPsarray);

            SPsarray = new ObjectData[objdata.Count];
            objdata.CopyTo(SPsarray, 0);
            FillComboboxData(objdata, cmbSupports, SPsarray);

            PPsarray = new ObjectData[objdata.Count];
            objdata.CopyTo(PPsarray, 0);
            FillComboboxData(objdata, cmbTrayPartitions, PPsarray);

            AF5sarray = new ObjectData[styledata.Count];
            styledata.CopyTo(AF5sarray, 0);
            FillComboboxData(objdata, cmbAssemblyF5, AF5sarray);

        }
        private void lblSupports_Click(object sender, EventArgs e)
        {

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Releases the designer container when disposing explicitly, then lets the base form free
        /// its controls and window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblCabletray = new System.Windows.Forms.Label();
            this.cmbCabletray = new System.Windows.Forms.ComboBox();
            this.lblTrayCovers = new System.Windows.Forms.Label();
            this.cmbTrayCovers = new System.Windows.Forms.ComboBox();
            this.lblTrayPartitions = new System.Windows.Forms.Label();
            this.cmbTrayPartitions = new System.Windows.Forms.ComboBox();
            this.lblSupports = new System.Windows.Forms.Label();
            this.cmbSupports = new System.Windows.Forms.ComboBox();
            this.lblPropertyKey = new System.Windows.Forms.Label();
            this.cmbPropertyKey = new System.Windows.Forms.ComboBox();
            this.lblAssemblyF5 = new System.Windows.Forms.Label();
            this.cmbAssemblyF5 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Location = new System.Drawing.Point(660, 377);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 11, 4, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(165, 45);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(478, 377);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(165, 45);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "Сохранить";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblCabletray
            // 
            this.lblCabletray.AutoSize = true;
            this.lblCabletray.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCabletray.Location = new System.Drawing.Point(58, 90);
            this.lblCabletray.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCabletray.Name = "lblCabletray";
            this.lblCabletray.Size = new System.Drawing.Size(254, 28);
            this.lblCabletray.TabIndex = 2;
            this.lblCabletray.Text = "Свойство отбора лотков";
            this.lblCabletray.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbCabletray
            // 
            this.cmbCabletray.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCabletray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCabletray.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbCabletray.FormattingEnabled = true;
            this.cmbCabletray.IntegralHeight = false;
            this.cmbCabletray.Location = new System.Drawing.Point(320, 87);
            this.cmbCabletray.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbCabletray.Name = "cmbCabletray";
            this.cmbCabletray.Size = new System.Drawing.Size(505, 36);
            this.cmbCabletray.TabIndex = 3;
            // 
            // lblTrayCovers
            // 
            this.lblTrayCovers.AutoSize = true;
            this.lblTrayCovers.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTrayCovers.Location = new System.Drawing.Point(64, 146);
            this.lblTrayCovers.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTrayCovers.Name = "lblTrayCovers";
            this.lblTrayCovers.Size = new System.Drawing.Size(248, 28);
            this.lblTrayCovers.TabIndex = 4;
            this.lblTrayCovers.Text = "Свойство кодов крышек";
            this.lblTrayCovers.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbTrayCovers
            // 
            this.cmbTrayCovers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTrayCovers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrayCovers.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbTrayCovers.FormattingEnabled = true;
            this.cmbTrayCovers.IntegralHeight = false;
            this.cmbTrayCovers.Location = new System.Drawing.Point(320, 143);
            this.cmbTrayCovers.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbTrayCovers.Name = "cmbTrayCovers";
            this.cmbTrayCovers.Size = new System.Drawing.Size(505, 36);
            this.cmbTrayCovers.TabIndex = 5;
            // 
            // lblTrayPartitions
            // 
            this.lblTrayPartitions.AutoSize = true;
            this.lblTrayPartitions.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTrayPartitions.Location = new System.Drawing.Point(70, 258);
            this.lblTrayPartitions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTrayPartitions.Name = "lblTrayPartitions";
            this.lblTrayPartitions.Size = new System.Drawing.Size(236, 28);
            this.lblTrayPartitions.TabIndex = 8;
            this.lblTrayPartitions.Text = "Свойство перегородок";
            this.lblTrayPartitions.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbTrayPartitions
            // 
            this.cmbTrayPartitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTrayPartitions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrayPartitions.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbTrayPartitions.FormattingEnabled = true;
            this.cmbTrayPartitions.IntegralHeight = false;
            this.cmbTrayPartitions.Location = new System.Drawing.Point(320, 255);
            this.cmbTrayPartitions.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbTrayPartitions.Name = "cmbTrayPartitions";
            this.cmbTrayPartitions.Size = new System.Drawing.Size(505, 36);
            this.cmbTrayPartitions.TabIndex = 9;
            // 
            // lblSupports
            // 
            this.lblSupports.AutoSize = true;
            this.lblSupports.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSupports.Location = new System.Drawing.Point(41, 202);
            this.lblSupports.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSupports.Name = "lblSupports";
            this.lblSupports.Size = new System.Drawing.Size(271, 28);
            this.lblSupports.TabIndex = 6;
            this.lblSupports.Text = "Свойство шага креплений";
            this.lblSupports.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblSupports.Click += new System.EventHandler(this.lblSupports_Click);
            // 
            // cmbSupports
            // 
            this.cmbSupports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSupports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSupports.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbSupports.FormattingEnabled = true;
            this.cmbSupports.IntegralHeight = false;
            this.cmbSupports.Location = new System.Drawing.Point(320, 199);
            this.cmbSupports.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbSupports.Name = "cmbSupports";
            this.cmbSupports.Size = new System.Drawing.Size(505, 36);
            this.cmbSupports.TabIndex = 7;
            // 
            // lblPropertyKey
            // 
            this.lblPropertyKey.AutoSize = true;
            this.lblPropertyKey.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblPropertyKey.Location = new System.Drawing.Point(178, 34);
            this.lblPropertyKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPropertyKey.Name = "lblPropertyKey";
            this.lblPropertyKey.Size = new System.Drawing.Size(134, 28);
            this.lblPropertyKey.TabIndex = 0;
            this.lblPropertyKey.Text = "Код объекта";
            this.lblPropertyKey.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbPropertyKey
            // 
            this.cmbPropertyKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPropertyKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPropertyKey.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbPropertyKey.FormattingEnabled = true;
            this.cmbPropertyKey.IntegralHeight = false;
            this.cmbPropertyKey.Location = new System.Drawing.Point(320, 31);
            this.cmbPropertyKey.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbPropertyKey.Name = "cmbPropertyKey";
            this.cmbPropertyKey.Size = new System.Drawing.Size(505, 36);
            this.cmbPropertyKey.TabIndex = 1;
            // 
            // lblAssemblyF5
            // 
            this.lblAssemblyF5.AutoSize = true;
            this.lblAssemblyF5.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblAssemblyF5.Location = new System.Drawing.Point(70, 314);
            this.lblAssemblyF5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAssemblyF5.Name = "lblAssemblyF5";
            this.lblAssemblyF5.Size = new System.Drawing.Size(211, 28);
            this.lblAssemblyF5.TabIndex = 10;
            this.lblAssemblyF5.Text = "Свойство сборок F5";
            this.lblAssemblyF5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbAssemblyF5
            // 
            this.cmbAssemblyF5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAssemblyF5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAssemblyF5.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbAssemblyF5.FormattingEnabled = true;
            this.cmbAssemblyF5.IntegralHeight = false;
            this.cmbAssemblyF5.Location = new System.Drawing.Point(320, 311);
            this.cmbAssemblyF5.Margin = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.cmbAssemblyF5.Name = "cmbAssemblyF5";
            this.cmbAssemblyF5.Size = new System.Drawing.Size(505, 36);
            this.cmbAssemblyF5.TabIndex = 11;
            // 
            // FormCTPSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 28F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(838, 443);
            this.Controls.Add(this.lblAssemblyF5);
            this.Controls.Add(this.cmbAssemblyF5);
            this.Controls.Add(this.lblPropertyKey);
            this.Controls.Add(this.cmbPropertyKey);
            this.Controls.Add(this.lblSupports);
            this.Controls.Add(this.cmbSupports);
            this.Controls.Add(this.lblTrayPartitions);
            this.Controls.Add(this.cmbTrayPartitions);
            this.Controls.Add(this.lblTrayCovers);
            this.Controls.Add(this.cmbTrayCovers);
            this.Controls.Add(this.lblCabletray);
            this.Controls.Add(this.cmbCabletray);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Arial Unicode MS", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCTPSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки расширения";
            this.Load += new System.EventHandler(this.FormCTPSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
