namespace PririLio.CapaCaja
{
    partial class frmCajaABM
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCajaABM));
            this.panel1 = new System.Windows.Forms.Panel();
            this.PAgregar = new System.Windows.Forms.PictureBox();
            this.REgreso = new System.Windows.Forms.RadioButton();
            this.RIngreso = new System.Windows.Forms.RadioButton();
            this.LIE = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboConceptos = new System.Windows.Forms.ComboBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.Confirma = new System.Windows.Forms.ToolStripButton();
            this.Salir = new System.Windows.Forms.ToolStripButton();
            this.Borrar = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.Retroceder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Avanzar = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PAgregar)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.PAgregar);
            this.panel1.Controls.Add(this.REgreso);
            this.panel1.Controls.Add(this.RIngreso);
            this.panel1.Controls.Add(this.LIE);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboConceptos);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(12, 57);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 175);
            this.panel1.TabIndex = 100;
            // 
            // PAgregar
            // 
            this.PAgregar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PAgregar.Image = ((System.Drawing.Image)(resources.GetObject("PAgregar.Image")));
            this.PAgregar.Location = new System.Drawing.Point(462, 22);
            this.PAgregar.Name = "PAgregar";
            this.PAgregar.Size = new System.Drawing.Size(16, 16);
            this.PAgregar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PAgregar.TabIndex = 103;
            this.PAgregar.TabStop = false;
            this.PAgregar.Visible = false;
            this.PAgregar.Click += new System.EventHandler(this.PAgregar_Click);
            // 
            // REgreso
            // 
            this.REgreso.AutoSize = true;
            this.REgreso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.REgreso.Location = new System.Drawing.Point(201, 98);
            this.REgreso.Name = "REgreso";
            this.REgreso.Size = new System.Drawing.Size(70, 20);
            this.REgreso.TabIndex = 102;
            this.REgreso.TabStop = true;
            this.REgreso.Text = "Egreso";
            this.REgreso.UseVisualStyleBackColor = true;
            // 
            // RIngreso
            // 
            this.RIngreso.AutoSize = true;
            this.RIngreso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.RIngreso.Location = new System.Drawing.Point(95, 98);
            this.RIngreso.Name = "RIngreso";
            this.RIngreso.Size = new System.Drawing.Size(71, 20);
            this.RIngreso.TabIndex = 101;
            this.RIngreso.Text = "Ingreso";
            this.RIngreso.UseVisualStyleBackColor = true;
            this.RIngreso.CheckedChanged += new System.EventHandler(this.RIngreso_CheckedChanged);
            // 
            // LIE
            // 
            this.LIE.AutoSize = true;
            this.LIE.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.LIE.Location = new System.Drawing.Point(9, 141);
            this.LIE.Name = "LIE";
            this.LIE.Size = new System.Drawing.Size(53, 16);
            this.LIE.TabIndex = 100;
            this.LIE.Text = "Ingreso";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox1.Location = new System.Drawing.Point(95, 57);
            this.textBox1.MaxLength = 100;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(344, 22);
            this.textBox1.TabIndex = 99;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(9, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 16);
            this.label1.TabIndex = 98;
            this.label1.Text = "Concepto";
            // 
            // comboConceptos
            // 
            this.comboConceptos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboConceptos.FormattingEnabled = true;
            this.comboConceptos.Location = new System.Drawing.Point(95, 21);
            this.comboConceptos.Name = "comboConceptos";
            this.comboConceptos.Size = new System.Drawing.Size(344, 21);
            this.comboConceptos.TabIndex = 97;
            this.comboConceptos.SelectedValueChanged += new System.EventHandler(this.comboConceptos_SelectedValueChanged);
            this.comboConceptos.Enter += new System.EventHandler(this.comboConceptos_Enter);
            this.comboConceptos.Validating += new System.ComponentModel.CancelEventHandler(this.comboConceptos_Validating);
            // 
            // textBox2
            // 
            this.textBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox2.Location = new System.Drawing.Point(95, 135);
            this.textBox2.MaxLength = 100;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(99, 22);
            this.textBox2.TabIndex = 96;
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            this.textBox2.Validating += new System.ComponentModel.CancelEventHandler(this.textBox2_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(9, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 16);
            this.label2.TabIndex = 94;
            this.label2.Text = "Observación";
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Confirma,
            this.Salir,
            this.Borrar,
            this.toolStripLabel1,
            this.Retroceder,
            this.toolStripSeparator2,
            this.Avanzar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(546, 54);
            this.toolStrip1.TabIndex = 99;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // Confirma
            // 
            this.Confirma.AutoSize = false;
            this.Confirma.Image = ((System.Drawing.Image)(resources.GetObject("Confirma.Image")));
            this.Confirma.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Confirma.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Confirma.Name = "Confirma";
            this.Confirma.Size = new System.Drawing.Size(100, 51);
            this.Confirma.Text = "Confirmar";
            this.Confirma.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Confirma.Click += new System.EventHandler(this.Confirma_Click);
            // 
            // Salir
            // 
            this.Salir.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Salir.Image = ((System.Drawing.Image)(resources.GetObject("Salir.Image")));
            this.Salir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Salir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Salir.Name = "Salir";
            this.Salir.Size = new System.Drawing.Size(36, 51);
            this.Salir.Text = "&Salir";
            this.Salir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Salir.Click += new System.EventHandler(this.Salir_Click);
            // 
            // Borrar
            // 
            this.Borrar.AutoSize = false;
            this.Borrar.Checked = true;
            this.Borrar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Borrar.Image = ((System.Drawing.Image)(resources.GetObject("Borrar.Image")));
            this.Borrar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Borrar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Borrar.Name = "Borrar";
            this.Borrar.Size = new System.Drawing.Size(100, 51);
            this.Borrar.Text = "Borrar";
            this.Borrar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Borrar.Visible = false;
            this.Borrar.Click += new System.EventHandler(this.Borrar_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(61, 51);
            this.toolStripLabel1.Text = "                  ";
            // 
            // Retroceder
            // 
            this.Retroceder.AutoSize = false;
            this.Retroceder.Image = ((System.Drawing.Image)(resources.GetObject("Retroceder.Image")));
            this.Retroceder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Retroceder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Retroceder.Name = "Retroceder";
            this.Retroceder.Size = new System.Drawing.Size(100, 51);
            this.Retroceder.Text = "Retroceder";
            this.Retroceder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Retroceder.Click += new System.EventHandler(this.Retroceder_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // Avanzar
            // 
            this.Avanzar.AutoSize = false;
            this.Avanzar.Image = ((System.Drawing.Image)(resources.GetObject("Avanzar.Image")));
            this.Avanzar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Avanzar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Avanzar.Name = "Avanzar";
            this.Avanzar.Size = new System.Drawing.Size(100, 51);
            this.Avanzar.Text = "Avanzar";
            this.Avanzar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Avanzar.Click += new System.EventHandler(this.Avanzar_Click);
            // 
            // frmCajaABM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 261);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCajaABM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCajaAltaM";
            this.Load += new System.EventHandler(this.frmCajaABM_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PAgregar)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton REgreso;
        private System.Windows.Forms.RadioButton RIngreso;
        private System.Windows.Forms.Label LIE;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboConceptos;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton Confirma;
        private System.Windows.Forms.ToolStripButton Salir;
        private System.Windows.Forms.ToolStripButton Borrar;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton Retroceder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton Avanzar;
        private System.Windows.Forms.PictureBox PAgregar;
    }
}
