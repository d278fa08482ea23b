namespace PririLio.CapaCaja
{
    partial class frmCajaDiaria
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCajaDiaria));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.Impresion = new System.Windows.Forms.Button();
            this.CierreCaja = new System.Windows.Forms.Button();
            this.MSalir = new System.Windows.Forms.Button();
            this.LSaldo = new System.Windows.Forms.Label();
            this.Fecha = new System.Windows.Forms.MonthCalendar();
            this.dtMov = new System.Windows.Forms.DataGridView();
            this.dtABM = new System.Windows.Forms.DataGridView();
            this.Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Alta = new System.Windows.Forms.ToolStripMenuItem();
            this.Modificar = new System.Windows.Forms.ToolStripMenuItem();
            this.Borrar = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtMov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtABM)).BeginInit();
            this.Menu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dtABM);
            this.splitContainer1.Size = new System.Drawing.Size(1094, 504);
            this.splitContainer1.SplitterDistance = 364;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.splitContainer2.Panel1.Controls.Add(this.Impresion);
            this.splitContainer2.Panel1.Controls.Add(this.CierreCaja);
            this.splitContainer2.Panel1.Controls.Add(this.MSalir);
            this.splitContainer2.Panel1.Controls.Add(this.LSaldo);
            this.splitContainer2.Panel1.Controls.Add(this.Fecha);
            this.splitContainer2.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer2_Panel1_Paint);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dtMov);
            this.splitContainer2.Size = new System.Drawing.Size(364, 504);
            this.splitContainer2.SplitterDistance = 267;
            this.splitContainer2.TabIndex = 0;
            // 
            // Impresion
            // 
            this.Impresion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Impresion.Image = ((System.Drawing.Image)(resources.GetObject("Impresion.Image")));
            this.Impresion.Location = new System.Drawing.Point(309, 18);
            this.Impresion.Name = "Impresion";
            this.Impresion.Size = new System.Drawing.Size(41, 43);
            this.Impresion.TabIndex = 2;
            this.Impresion.UseVisualStyleBackColor = true;
            this.Impresion.Click += new System.EventHandler(this.Impresion_Click);
            // 
            // CierreCaja
            // 
            this.CierreCaja.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CierreCaja.ForeColor = System.Drawing.Color.White;
            this.CierreCaja.Location = new System.Drawing.Point(12, 18);
            this.CierreCaja.Name = "CierreCaja";
            this.CierreCaja.Size = new System.Drawing.Size(68, 43);
            this.CierreCaja.TabIndex = 3;
            this.CierreCaja.Text = "Cierre de caja";
            this.CierreCaja.UseVisualStyleBackColor = true;
            this.CierreCaja.Click += new System.EventHandler(this.CierreCaja_Click);
            // 
            // MSalir
            // 
            this.MSalir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MSalir.ForeColor = System.Drawing.Color.White;
            this.MSalir.Location = new System.Drawing.Point(12, 67);
            this.MSalir.Name = "MSalir";
            this.MSalir.Size = new System.Drawing.Size(68, 43);
            this.MSalir.TabIndex = 4;
            this.MSalir.Text = "Salir";
            this.MSalir.UseVisualStyleBackColor = true;
            this.MSalir.Click += new System.EventHandler(this.MSalir_Click);
            // 
            // LSaldo
            // 
            this.LSaldo.BackColor = System.Drawing.Color.Transparent;
            this.LSaldo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LSaldo.ForeColor = System.Drawing.Color.White;
            this.LSaldo.Location = new System.Drawing.Point(12, 189);
            this.LSaldo.Name = "LSaldo";
            this.LSaldo.Size = new System.Drawing.Size(338, 60);
            this.LSaldo.TabIndex = 1;
            this.LSaldo.Text = "Saldo a la Fecha";
            this.LSaldo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Fecha
            // 
            this.Fecha.Location = new System.Drawing.Point(86, 18);
            this.Fecha.Name = "Fecha";
            this.Fecha.TabIndex = 0;
            this.Fecha.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.Fecha_DateChanged);
            // 
            // dtMov
            // 
            this.dtMov.AllowUserToAddRows = false;
            this.dtMov.AllowUserToDeleteRows = false;
            this.dtMov.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtMov.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dtMov.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtMov.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtMov.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtMov.DefaultCellStyle = dataGridViewCellStyle2;
            this.dtMov.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtMov.Location = new System.Drawing.Point(0, 0);
            this.dtMov.Name = "dtMov";
            this.dtMov.RowHeadersVisible = false;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtMov.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dtMov.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtMov.ShowCellToolTips = false;
            this.dtMov.Size = new System.Drawing.Size(364, 233);
            this.dtMov.TabIndex = 96;
            // 
            // dtABM
            // 
            this.dtABM.AllowUserToAddRows = false;
            this.dtABM.AllowUserToDeleteRows = false;
            this.dtABM.AllowUserToResizeColumns = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtABM.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dtABM.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dtABM.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dtABM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtABM.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dtABM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtABM.ContextMenuStrip = this.Menu;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtABM.DefaultCellStyle = dataGridViewCellStyle6;
            this.dtABM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtABM.Location = new System.Drawing.Point(0, 0);
            this.dtABM.Name = "dtABM";
            this.dtABM.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtABM.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dtABM.RowHeadersVisible = false;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dtABM.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dtABM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtABM.ShowCellToolTips = false;
            this.dtABM.Size = new System.Drawing.Size(726, 504);
            this.dtABM.TabIndex = 95;
            this.dtABM.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtABM_CellContentClick);
            this.dtABM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dtABM_MouseDown);
            // 
            // Menu
            // 
            this.Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Alta,
            this.Modificar,
            this.Borrar});
            this.Menu.Name = "Menu";
            this.Menu.Size = new System.Drawing.Size(126, 70);
            // 
            // Alta
            // 
            this.Alta.Name = "Alta";
            this.Alta.Size = new System.Drawing.Size(125, 22);
            this.Alta.Text = "Alta";
            this.Alta.Click += new System.EventHandler(this.Alta_Click);
            // 
            // Modificar
            // 
            this.Modificar.Name = "Modificar";
            this.Modificar.Size = new System.Drawing.Size(125, 22);
            this.Modificar.Text = "Modificar";
            this.Modificar.Click += new System.EventHandler(this.Modificar_Click_1);
            // 
            // Borrar
            // 
            this.Borrar.Name = "Borrar";
            this.Borrar.Size = new System.Drawing.Size(125, 22);
            this.Borrar.Text = "Borrar";
            this.Borrar.Click += new System.EventHandler(this.Borrar_Click);
            // 
            // frmCajaDiaria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1094, 504);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCajaDiaria";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Caja diaria";
            this.Load += new System.EventHandler(this.frmCajaDiaria_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtMov)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtABM)).EndInit();
            this.Menu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.MonthCalendar Fecha;
        private System.Windows.Forms.DataGridView dtMov;
        private System.Windows.Forms.DataGridView dtABM;
        private System.Windows.Forms.ContextMenuStrip Menu;
        private System.Windows.Forms.ToolStripMenuItem Alta;
        private System.Windows.Forms.ToolStripMenuItem Modificar;
        private System.Windows.Forms.ToolStripMenuItem Borrar;
        private System.Windows.Forms.Label LSaldo;
        private System.Windows.Forms.Button Impresion;
        private System.Windows.Forms.Button CierreCaja;
        private System.Windows.Forms.Button MSalir;
    }
}
