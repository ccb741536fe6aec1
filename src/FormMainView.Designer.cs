namespace Allebex
{
    partial class FormMainView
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
            this.toolStrip_main = new System.Windows.Forms.ToolStrip();
            this.tool_button_connect = new System.Windows.Forms.ToolStripButton();
            this.tool_button_settings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_button_write_params = new System.Windows.Forms.ToolStripButton();
            this.tool_button_write_connection = new System.Windows.Forms.ToolStripButton();
            this.tool_button_write_serial = new System.Windows.Forms.ToolStripButton();
            this.tool_button_write_all = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_button_calibrate = new System.Windows.Forms.ToolStripButton();
            this.tool_button_broadcast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_button_save_passport = new System.Windows.Forms.ToolStripButton();
            this.tool_button_load_passport = new System.Windows.Forms.ToolStripButton();
            this.tool_button_service = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_label_modbus_id = new System.Windows.Forms.ToolStripLabel();
            this.tool_textbox_modbus_id = new System.Windows.Forms.ToolStripTextBox();
            this.dataGridView_values = new System.Windows.Forms.DataGridView();
            this.textBox_logs = new System.Windows.Forms.RichTextBox();
            this.backgroundWorker_main = new System.ComponentModel.BackgroundWorker();
            this.saveFileDialog_passport = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog_passport = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_values)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip_main
            // 
            this.toolStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool_button_connect,
            this.tool_button_settings,
            this.toolStripSeparator1,
            this.tool_button_write_params,
            this.tool_button_write_connection,
            this.tool_button_write_serial,
            this.tool_button_write_all,
            this.toolStripSeparator2,
            this.tool_button_calibrate,
            this.tool_button_broadcast,
            this.toolStripSeparator3,
            this.tool_button_save_passport,
            this.tool_button_load_passport,
            this.tool_button_service,
            this.toolStripSeparator4,
            this.tool_label_modbus_id,
            this.tool_textbox_modbus_id});
            this.toolStrip_main.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_main.Name = "toolStrip_main";
            this.toolStrip_main.Size = new System.Drawing.Size(1084, 25);
            this.toolStrip_main.TabIndex = 0;
            // 
            // tool_button_connect
            // 
            this.tool_button_connect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_connect.Name = "tool_button_connect";
            this.tool_button_connect.Text = "Подключить";
            this.tool_button_connect.Click += new System.EventHandler(this.tool_button_connect_Click);
            // 
            // tool_button_settings
            // 
            this.tool_button_settings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_settings.Name = "tool_button_settings";
            this.tool_button_settings.Text = "Настройки порта";
            this.tool_button_settings.Click += new System.EventHandler(this.tool_button_settings_Click);
            // 
            // tool_button_write_params
            // 
            this.tool_button_write_params.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_write_params.Enabled = false;
            this.tool_button_write_params.Name = "tool_button_write_params";
            this.tool_button_write_params.Text = "Записать параметры";
            this.tool_button_write_params.Click += new System.EventHandler(this.tool_button_write_params_Click);
            // 
            // tool_button_write_connection
            // 
            this.tool_button_write_connection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_write_connection.Enabled = false;
            this.tool_button_write_connection.Name = "tool_button_write_connection";
            this.tool_button_write_connection.Text = "Записать адрес и скорость";
            this.tool_button_write_connection.Click += new System.EventHandler(this.tool_button_write_connection_Click);
            // 
            // tool_button_write_serial
            // 
            this.tool_button_write_serial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_write_serial.Enabled = false;
            this.tool_button_write_serial.Name = "tool_button_write_serial";
            this.tool_button_write_serial.Text = "Записать серийный номер";
            this.tool_button_write_serial.Click += new System.EventHandler(this.tool_button_write_serial_Click);
            // 
            // tool_button_write_all
            // 
            this.tool_button_write_all.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_write_all.Enabled = false;
            this.tool_button_write_all.Name = "tool_button_write_all";
            this.tool_button_write_all.Text = "Записать всё";
            this.tool_button_write_all.Click += new System.EventHandler(this.tool_button_write_all_Click);
            // 
            // tool_button_calibrate
            // 
            this.tool_button_calibrate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_calibrate.Enabled = false;
            this.tool_button_calibrate.Name = "tool_button_calibrate";
            this.tool_button_calibrate.Text = "Калибровка";
            this.tool_button_calibrate.Click += new System.EventHandler(this.tool_button_calibrate_Click);
            // 
            // tool_button_broadcast
            // 
            this.tool_button_broadcast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_broadcast.Name = "tool_button_broadcast";
            this.tool_button_broadcast.Text = "Широковещательная запись";
            this.tool_button_broadcast.Click += new System.EventHandler(this.tool_button_broadcast_Click);
            // 
            // tool_button_save_passport
            // 
            this.tool_button_save_passport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_save_passport.Name = "tool_button_save_passport";
            this.tool_button_save_passport.Text = "Сохранить паспорт";
            this.tool_button_save_passport.Click += new System.EventHandler(this.tool_button_save_passport_Click);
            // 
            // tool_button_load_passport
            // 
            this.tool_button_load_passport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_load_passport.Name = "tool_button_load_passport";
            this.tool_button_load_passport.Text = "Загрузить паспорт";
            this.tool_button_load_passport.Click += new System.EventHandler(this.tool_button_load_passport_Click);
            // 
            // tool_button_service
            // 
            this.tool_button_service.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool_button_service.Name = "tool_button_service";
            this.tool_button_service.Text = "Добавить сервисный запуск";
            this.tool_button_service.Click += new System.EventHandler(this.tool_button_service_Click);
            // 
            // tool_label_modbus_id
            // 
            this.tool_label_modbus_id.Name = "tool_label_modbus_id";
            this.tool_label_modbus_id.Text = "Адрес Modbus:";
            // 
            // tool_textbox_modbus_id
            // 
            this.tool_textbox_modbus_id.Name = "tool_textbox_modbus_id";
            this.tool_textbox_modbus_id.ReadOnly = true;
            this.tool_textbox_modbus_id.Size = new System.Drawing.Size(40, 25);
            this.tool_textbox_modbus_id.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dataGridView_values
            // 
            this.dataGridView_values.AllowUserToAddRows = false;
            this.dataGridView_values.AllowUserToDeleteRows = false;
            this.dataGridView_values.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_values.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_values.Location = new System.Drawing.Point(0, 25);
            this.dataGridView_values.Name = "dataGridView_values";
            this.dataGridView_values.RowHeadersVisible = false;
            this.dataGridView_values.Size = new System.Drawing.Size(1084, 476);
            this.dataGridView_values.TabIndex = 1;
            // 
            // textBox_logs
            // 
            this.textBox_logs.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox_logs.Location = new System.Drawing.Point(0, 501);
            this.textBox_logs.Name = "textBox_logs";
            this.textBox_logs.ReadOnly = true;
            this.textBox_logs.Size = new System.Drawing.Size(1084, 160);
            this.textBox_logs.TabIndex = 2;
            this.textBox_logs.Text = "";
            // 
            // backgroundWorker_main
            // 
            this.backgroundWorker_main.WorkerReportsProgress = true;
            this.backgroundWorker_main.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_main_DoWork);
            this.backgroundWorker_main.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_main_ProgressChanged);
            this.backgroundWorker_main.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_main_RunWorkerCompleted);
            // 
            // saveFileDialog_passport
            // 
            this.saveFileDialog_passport.Filter = "Паспорт (*.pas)|*.pas|Все файлы (*.*)|*.*";
            this.saveFileDialog_passport.Title = "Сохранить паспорт";
            // 
            // openFileDialog_passport
            // 
            this.openFileDialog_passport.Filter = "Паспорт (*.pas)|*.pas|Все файлы (*.*)|*.*";
            this.openFileDialog_passport.Title = "Загрузить паспорт";
            // 
            // FormMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 661);
            this.Controls.Add(this.dataGridView_values);
            this.Controls.Add(this.textBox_logs);
            this.Controls.Add(this.toolStrip_main);
            this.Name = "FormMainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка газоанализатора";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMainView_FormClosing);
            this.toolStrip_main.ResumeLayout(false);
            this.toolStrip_main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_values)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip_main;
        private System.Windows.Forms.ToolStripButton tool_button_connect;
        private System.Windows.Forms.ToolStripButton tool_button_settings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tool_button_write_params;
        private System.Windows.Forms.ToolStripButton tool_button_write_connection;
        private System.Windows.Forms.ToolStripButton tool_button_write_serial;
        private System.Windows.Forms.ToolStripButton tool_button_write_all;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tool_button_calibrate;
        private System.Windows.Forms.ToolStripButton tool_button_broadcast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tool_button_save_passport;
        private System.Windows.Forms.ToolStripButton tool_button_load_passport;
        private System.Windows.Forms.ToolStripButton tool_button_service;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel tool_label_modbus_id;
        public System.Windows.Forms.ToolStripTextBox tool_textbox_modbus_id;
        private System.Windows.Forms.DataGridView dataGridView_values;
        public System.Windows.Forms.RichTextBox textBox_logs;
        private System.ComponentModel.BackgroundWorker backgroundWorker_main;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_passport;
        private System.Windows.Forms.OpenFileDialog openFileDialog_passport;
    }
}
