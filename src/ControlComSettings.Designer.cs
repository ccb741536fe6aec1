namespace Allebex
{
    partial class ControlComSettings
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.label_port = new System.Windows.Forms.Label();
            this.label_speed = new System.Windows.Forms.Label();
            this.label_parity = new System.Windows.Forms.Label();
            this.label_stopbits = new System.Windows.Forms.Label();
            this.label_databits = new System.Windows.Forms.Label();
            this.label_timeout = new System.Windows.Forms.Label();
            this.comboBox_port = new System.Windows.Forms.ComboBox();
            this.comboBox_speed = new System.Windows.Forms.ComboBox();
            this.comboBox_parity = new System.Windows.Forms.ComboBox();
            this.comboBox_stopbits = new System.Windows.Forms.ComboBox();
            this.comboBox_databits = new System.Windows.Forms.ComboBox();
            this.numericUpDown_timeout = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_timeout)).BeginInit();
            this.SuspendLayout();
            // 
            // label_port
            // 
            this.label_port.AutoSize = true;
            this.label_port.Location = new System.Drawing.Point(3, 9);
            this.label_port.Name = "label_port";
            this.label_port.Size = new System.Drawing.Size(32, 13);
            this.label_port.TabIndex = 0;
            this.label_port.Text = "Порт";
            // 
            // label_speed
            // 
            this.label_speed.AutoSize = true;
            this.label_speed.Location = new System.Drawing.Point(3, 36);
            this.label_speed.Name = "label_speed";
            this.label_speed.Size = new System.Drawing.Size(55, 13);
            this.label_speed.TabIndex = 2;
            this.label_speed.Text = "Скорость";
            // 
            // label_parity
            // 
            this.label_parity.AutoSize = true;
            this.label_parity.Location = new System.Drawing.Point(3, 63);
            this.label_parity.Name = "label_parity";
            this.label_parity.Size = new System.Drawing.Size(55, 13);
            this.label_parity.TabIndex = 4;
            this.label_parity.Text = "Чётность";
            // 
            // label_stopbits
            // 
            this.label_stopbits.AutoSize = true;
            this.label_stopbits.Location = new System.Drawing.Point(3, 90);
            this.label_stopbits.Name = "label_stopbits";
            this.label_stopbits.Size = new System.Drawing.Size(61, 13);
            this.label_stopbits.TabIndex = 6;
            this.label_stopbits.Text = "Стоп-биты";
            // 
            // label_databits
            // 
            this.label_databits.AutoSize = true;
            this.label_databits.Location = new System.Drawing.Point(3, 117);
            this.label_databits.Name = "label_databits";
            this.label_databits.Size = new System.Drawing.Size(71, 13);
            this.label_databits.TabIndex = 8;
            this.label_databits.Text = "Биты данных";
            // 
            // label_timeout
            // 
            this.label_timeout.AutoSize = true;
            this.label_timeout.Location = new System.Drawing.Point(3, 144);
            this.label_timeout.Name = "label_timeout";
            this.label_timeout.Size = new System.Drawing.Size(71, 13);
            this.label_timeout.TabIndex = 10;
            this.label_timeout.Text = "Таймаут, мс";
            // 
            // comboBox_port
            // 
            this.comboBox_port.Location = new System.Drawing.Point(80, 6);
            this.comboBox_port.Name = "comboBox_port";
            this.comboBox_port.Size = new System.Drawing.Size(118, 21);
            this.comboBox_port.TabIndex = 1;
            // 
            // comboBox_speed
            // 
            this.comboBox_speed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_speed.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBox_speed.Location = new System.Drawing.Point(80, 33);
            this.comboBox_speed.Name = "comboBox_speed";
            this.comboBox_speed.Size = new System.Drawing.Size(118, 21);
            this.comboBox_speed.TabIndex = 3;
            // 
            // comboBox_parity
            // 
            this.comboBox_parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_parity.Location = new System.Drawing.Point(80, 60);
            this.comboBox_parity.Name = "comboBox_parity";
            this.comboBox_parity.Size = new System.Drawing.Size(118, 21);
            this.comboBox_parity.TabIndex = 5;
            // 
            // comboBox_stopbits
            // 
            this.comboBox_stopbits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_stopbits.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.comboBox_stopbits.Location = new System.Drawing.Point(80, 87);
            this.comboBox_stopbits.Name = "comboBox_stopbits";
            this.comboBox_stopbits.Size = new System.Drawing.Size(118, 21);
            this.comboBox_stopbits.TabIndex = 7;
            // 
            // comboBox_databits
            // 
            this.comboBox_databits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_databits.Items.AddRange(new object[] {
            "7",
            "8"});
            this.comboBox_databits.Location = new System.Drawing.Point(80, 114);
            this.comboBox_databits.Name = "comboBox_databits";
            this.comboBox_databits.Size = new System.Drawing.Size(118, 21);
            this.comboBox_databits.TabIndex = 9;
            // 
            // numericUpDown_timeout
            // 
            this.numericUpDown_timeout.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_timeout.Location = new System.Drawing.Point(80, 141);
            this.numericUpDown_timeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown_timeout.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_timeout.Name = "numericUpDown_timeout";
            this.numericUpDown_timeout.Size = new System.Drawing.Size(118, 20);
            this.numericUpDown_timeout.TabIndex = 11;
            this.numericUpDown_timeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown_timeout.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // ControlComSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDown_timeout);
            this.Controls.Add(this.comboBox_databits);
            this.Controls.Add(this.comboBox_stopbits);
            this.Controls.Add(this.comboBox_parity);
            this.Controls.Add(this.comboBox_speed);
            this.Controls.Add(this.comboBox_port);
            this.Controls.Add(this.label_timeout);
            this.Controls.Add(this.label_databits);
            this.Controls.Add(this.label_stopbits);
            this.Controls.Add(this.label_parity);
            this.Controls.Add(this.label_speed);
            this.Controls.Add(this.label_port);
            this.Name = "ControlComSettings";
            this.Size = new System.Drawing.Size(202, 168);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_timeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_port;
        private System.Windows.Forms.Label label_speed;
        private System.Windows.Forms.Label label_parity;
        private System.Windows.Forms.Label label_stopbits;
        private System.Windows.Forms.Label label_databits;
        private System.Windows.Forms.Label label_timeout;
        private System.Windows.Forms.ComboBox comboBox_port;
        private System.Windows.Forms.ComboBox comboBox_speed;
        private System.Windows.Forms.ComboBox comboBox_parity;
        private System.Windows.Forms.ComboBox comboBox_stopbits;
        private System.Windows.Forms.ComboBox comboBox_databits;
        private System.Windows.Forms.NumericUpDown numericUpDown_timeout;
    }
}
