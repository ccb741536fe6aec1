namespace Allebex
{
    partial class FormCalibrate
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox_conc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown_calib_conc = new System.Windows.Forms.NumericUpDown();
            this.timer_ui_update = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_calibrate_zero_start = new System.Windows.Forms.Button();
            this.button_calibrate_gas_start = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDown_calib_test_XmA = new System.Windows.Forms.NumericUpDown();
            this.button_calib_start_20ma = new System.Windows.Forms.Button();
            this.button_calib_start_4ma = new System.Windows.Forms.Button();
            this.numericUpDown_cal_20ma = new System.Windows.Forms.NumericUpDown();
            this.button_calib_stop_20ma = new System.Windows.Forms.Button();
            this.button_cal_test_XmA = new System.Windows.Forms.Button();
            this.button_cal_test_20mA = new System.Windows.Forms.Button();
            this.button_cal_test_4mA = new System.Windows.Forms.Button();
            this.button_calib_stop_4ma = new System.Windows.Forms.Button();
            this.numericUpDown_cal_4ma = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_calib_ff = new System.Windows.Forms.CheckBox();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label_status = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_calib_conc)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_calib_test_XmA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_cal_20ma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_cal_4ma)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox_conc
            // 
            this.textBox_conc.BackColor = System.Drawing.SystemColors.MenuText;
            this.textBox_conc.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_conc.ForeColor = System.Drawing.Color.DarkOrange;
            this.textBox_conc.Location = new System.Drawing.Point(352, 118);
            this.textBox_conc.Multiline = true;
            this.textBox_conc.Name = "textBox_conc";
            this.textBox_conc.ReadOnly = true;
            this.textBox_conc.Size = new System.Drawing.Size(94, 48);
            this.textBox_conc.TabIndex = 1;
            this.textBox_conc.TabStop = false;
            this.textBox_conc.Text = "---";
            this.textBox_conc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(162, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Калибровочная концентрация:";
            this.label2.Visible = false;
            // 
            // numericUpDown_calib_conc
            // 
            this.numericUpDown_calib_conc.DecimalPlaces = 2;
            this.numericUpDown_calib_conc.Location = new System.Drawing.Point(180, 59);
            this.numericUpDown_calib_conc.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_calib_conc.Name = "numericUpDown_calib_conc";
            this.numericUpDown_calib_conc.Size = new System.Drawing.Size(59, 20);
            this.numericUpDown_calib_conc.TabIndex = 3;
            this.numericUpDown_calib_conc.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown_calib_conc.Visible = false;
            // 
            // timer_ui_update
            // 
            this.timer_ui_update.Interval = 1000;
            this.timer_ui_update.Tick += new System.EventHandler(this.timer_ui_update_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button_calibrate_zero_start);
            this.groupBox1.Controls.Add(this.button_calibrate_gas_start);
            this.groupBox1.Controls.Add(this.numericUpDown_calib_conc);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(4, 228);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 86);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Калибровка по концентрации";
            // 
            // button_calibrate_zero_start
            // 
            this.button_calibrate_zero_start.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calibrate_zero_start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calibrate_zero_start.Location = new System.Drawing.Point(26, 19);
            this.button_calibrate_zero_start.Name = "button_calibrate_zero_start";
            this.button_calibrate_zero_start.Size = new System.Drawing.Size(110, 36);
            this.button_calibrate_zero_start.TabIndex = 4;
            this.button_calibrate_zero_start.Text = "Калибровка нуля";
            this.button_calibrate_zero_start.UseVisualStyleBackColor = false;
            this.button_calibrate_zero_start.Click += new System.EventHandler(this.button_calibrate_zero_start_Click);
            // 
            // button_calibrate_gas_start
            // 
            this.button_calibrate_gas_start.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calibrate_gas_start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calibrate_gas_start.Location = new System.Drawing.Point(140, 19);
            this.button_calibrate_gas_start.Name = "button_calibrate_gas_start";
            this.button_calibrate_gas_start.Size = new System.Drawing.Size(99, 36);
            this.button_calibrate_gas_start.TabIndex = 4;
            this.button_calibrate_gas_start.Text = "Калибровка диапазона";
            this.button_calibrate_gas_start.UseVisualStyleBackColor = false;
            this.button_calibrate_gas_start.Click += new System.EventHandler(this.button_calibrate_gas_start_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_calib_start_20ma);
            this.groupBox2.Controls.Add(this.button_calib_start_4ma);
            this.groupBox2.Controls.Add(this.numericUpDown_cal_20ma);
            this.groupBox2.Controls.Add(this.button_calib_stop_20ma);
            this.groupBox2.Controls.Add(this.button_calib_stop_4ma);
            this.groupBox2.Controls.Add(this.numericUpDown_cal_4ma);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 115);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Токовая калибровка";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(108, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "мА";
            // 
            // numericUpDown_calib_test_XmA
            // 
            this.numericUpDown_calib_test_XmA.DecimalPlaces = 2;
            this.numericUpDown_calib_test_XmA.Location = new System.Drawing.Point(18, 57);
            this.numericUpDown_calib_test_XmA.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown_calib_test_XmA.Name = "numericUpDown_calib_test_XmA";
            this.numericUpDown_calib_test_XmA.Size = new System.Drawing.Size(87, 20);
            this.numericUpDown_calib_test_XmA.TabIndex = 4;
            this.numericUpDown_calib_test_XmA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown_calib_test_XmA.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // button_calib_start_20ma
            // 
            this.button_calib_start_20ma.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calib_start_20ma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calib_start_20ma.Location = new System.Drawing.Point(18, 82);
            this.button_calib_start_20ma.Name = "button_calib_start_20ma";
            this.button_calib_start_20ma.Size = new System.Drawing.Size(97, 23);
            this.button_calib_start_20ma.TabIndex = 3;
            this.button_calib_start_20ma.Text = "Начать";
            this.button_calib_start_20ma.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button_calib_start_20ma.UseVisualStyleBackColor = false;
            this.button_calib_start_20ma.Click += new System.EventHandler(this.button_calib_start_20ma_Click);
            // 
            // button_calib_start_4ma
            // 
            this.button_calib_start_4ma.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calib_start_4ma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calib_start_4ma.Location = new System.Drawing.Point(18, 37);
            this.button_calib_start_4ma.Name = "button_calib_start_4ma";
            this.button_calib_start_4ma.Size = new System.Drawing.Size(97, 23);
            this.button_calib_start_4ma.TabIndex = 3;
            this.button_calib_start_4ma.Text = "Начать";
            this.button_calib_start_4ma.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.button_calib_start_4ma.UseVisualStyleBackColor = false;
            this.button_calib_start_4ma.Click += new System.EventHandler(this.button_calib_start_4ma_Click);
            // 
            // numericUpDown_cal_20ma
            // 
            this.numericUpDown_cal_20ma.DecimalPlaces = 2;
            this.numericUpDown_cal_20ma.Location = new System.Drawing.Point(37, 82);
            this.numericUpDown_cal_20ma.Name = "numericUpDown_cal_20ma";
            this.numericUpDown_cal_20ma.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_cal_20ma.TabIndex = 1;
            // 
            // button_calib_stop_20ma
            // 
            this.button_calib_stop_20ma.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calib_stop_20ma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calib_stop_20ma.Location = new System.Drawing.Point(121, 82);
            this.button_calib_stop_20ma.Name = "button_calib_stop_20ma";
            this.button_calib_stop_20ma.Size = new System.Drawing.Size(113, 23);
            this.button_calib_stop_20ma.TabIndex = 2;
            this.button_calib_stop_20ma.Text = "Калибровать";
            this.button_calib_stop_20ma.UseVisualStyleBackColor = false;
            this.button_calib_stop_20ma.Visible = false;
            this.button_calib_stop_20ma.Click += new System.EventHandler(this.button_calib_stop_20ma_Click);
            // 
            // button_cal_test_XmA
            // 
            this.button_cal_test_XmA.BackColor = System.Drawing.Color.FloralWhite;
            this.button_cal_test_XmA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cal_test_XmA.Location = new System.Drawing.Point(132, 55);
            this.button_cal_test_XmA.Name = "button_cal_test_XmA";
            this.button_cal_test_XmA.Size = new System.Drawing.Size(102, 23);
            this.button_cal_test_XmA.TabIndex = 2;
            this.button_cal_test_XmA.Text = "Тест";
            this.button_cal_test_XmA.UseVisualStyleBackColor = false;
            this.button_cal_test_XmA.Click += new System.EventHandler(this.button_cal_test_XmA_Click);
            // 
            // button_cal_test_20mA
            // 
            this.button_cal_test_20mA.BackColor = System.Drawing.Color.FloralWhite;
            this.button_cal_test_20mA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cal_test_20mA.Location = new System.Drawing.Point(132, 26);
            this.button_cal_test_20mA.Name = "button_cal_test_20mA";
            this.button_cal_test_20mA.Size = new System.Drawing.Size(102, 23);
            this.button_cal_test_20mA.TabIndex = 2;
            this.button_cal_test_20mA.Text = "Тест 20мА";
            this.button_cal_test_20mA.UseVisualStyleBackColor = false;
            this.button_cal_test_20mA.Click += new System.EventHandler(this.button_cal_test_20mA_Click);
            // 
            // button_cal_test_4mA
            // 
            this.button_cal_test_4mA.BackColor = System.Drawing.Color.FloralWhite;
            this.button_cal_test_4mA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cal_test_4mA.Location = new System.Drawing.Point(18, 26);
            this.button_cal_test_4mA.Name = "button_cal_test_4mA";
            this.button_cal_test_4mA.Size = new System.Drawing.Size(110, 23);
            this.button_cal_test_4mA.TabIndex = 2;
            this.button_cal_test_4mA.Text = "Тест 4мА";
            this.button_cal_test_4mA.UseVisualStyleBackColor = false;
            this.button_cal_test_4mA.Click += new System.EventHandler(this.button_cal_test_4mA_Click);
            // 
            // button_calib_stop_4ma
            // 
            this.button_calib_stop_4ma.BackColor = System.Drawing.Color.FloralWhite;
            this.button_calib_stop_4ma.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_calib_stop_4ma.Location = new System.Drawing.Point(121, 37);
            this.button_calib_stop_4ma.Name = "button_calib_stop_4ma";
            this.button_calib_stop_4ma.Size = new System.Drawing.Size(113, 23);
            this.button_calib_stop_4ma.TabIndex = 2;
            this.button_calib_stop_4ma.Text = "Калибровать";
            this.button_calib_stop_4ma.UseVisualStyleBackColor = false;
            this.button_calib_stop_4ma.Visible = false;
            this.button_calib_stop_4ma.Click += new System.EventHandler(this.button_calib_stop_4ma_Click);
            // 
            // numericUpDown_cal_4ma
            // 
            this.numericUpDown_cal_4ma.DecimalPlaces = 2;
            this.numericUpDown_cal_4ma.Location = new System.Drawing.Point(37, 40);
            this.numericUpDown_cal_4ma.Name = "numericUpDown_cal_4ma";
            this.numericUpDown_cal_4ma.Size = new System.Drawing.Size(68, 20);
            this.numericUpDown_cal_4ma.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Калибровать 20 мА:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Калибровать 4 мА:";
            // 
            // checkBox_calib_ff
            // 
            this.checkBox_calib_ff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkBox_calib_ff.Location = new System.Drawing.Point(915, 419);
            this.checkBox_calib_ff.Name = "checkBox_calib_ff";
            this.checkBox_calib_ff.Size = new System.Drawing.Size(55, 24);
            this.checkBox_calib_ff.TabIndex = 7;
            this.checkBox_calib_ff.Text = "Широковещательная калибровка";
            this.checkBox_calib_ff.UseVisualStyleBackColor = true;
            this.checkBox_calib_ff.Visible = false;
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(963, 205);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(10, 23);
            this.button_cancel.TabIndex = 5;
            this.button_cancel.Text = "Отмена";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Visible = false;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // label_status
            // 
            this.label_status.BackColor = System.Drawing.Color.White;
            this.label_status.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_status.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label_status.ForeColor = System.Drawing.Color.Black;
            this.label_status.Location = new System.Drawing.Point(309, 380);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(10, 23);
            this.label_status.TabIndex = 6;
            this.label_status.Text = "Ничего не происходит";
            this.label_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_status.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button_cal_test_20mA);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.button_cal_test_4mA);
            this.groupBox3.Controls.Add(this.button_cal_test_XmA);
            this.groupBox3.Controls.Add(this.numericUpDown_calib_test_XmA);
            this.groupBox3.Location = new System.Drawing.Point(12, 133);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(240, 89);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Тестирование";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Image = global::Allebex.Properties.Resources._7;
            this.pictureBox2.Location = new System.Drawing.Point(258, 19);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(273, 379);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 18;
            this.pictureBox2.TabStop = false;
            // 
            // FormCalibrate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(541, 412);
            this.Controls.Add(this.textBox_conc);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.checkBox_calib_ff);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCalibrate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Калибровка";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCalibrate_FormClosing);
            this.Load += new System.EventHandler(this.FormCalibrate_Load);
            this.VisibleChanged += new System.EventHandler(this.FormCalibrate_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_calib_conc)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_calib_test_XmA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_cal_20ma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_cal_4ma)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_conc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown_calib_conc;
        private System.Windows.Forms.Timer timer_ui_update;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown_cal_20ma;
        private System.Windows.Forms.Button button_calib_stop_20ma;
        private System.Windows.Forms.Button button_calib_stop_4ma;
        private System.Windows.Forms.NumericUpDown numericUpDown_cal_4ma;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_calib_start_20ma;
        private System.Windows.Forms.Button button_calib_start_4ma;
        private System.Windows.Forms.Button button_calibrate_gas_start;
        private System.Windows.Forms.Button button_cal_test_20mA;
        private System.Windows.Forms.Button button_cal_test_4mA;
        private System.Windows.Forms.Button button_cal_test_XmA;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown_calib_test_XmA;
        private System.Windows.Forms.CheckBox checkBox_calib_ff;
        private System.Windows.Forms.Button button_calibrate_zero_start;
        private System.Windows.Forms.Button button_cancel;
        public System.Windows.Forms.Label label_status;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
    }
}
