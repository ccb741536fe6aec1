/*
 * Edits the serial-port settings and Modbus address in a dialog. The constructor fills the
 * controls from saved settings unless the stored port name is "NONE". Saving collects both values,
 * stores them, opens a new connection with them, shows the address on the main window, and closes
 * the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Allebex
{
    public class FormComSettings : Form
    {
        private System.ComponentModel.IContainer components;
        private Button button_save;
        private ControlComSettings controlComSettings1;
        private Label label1;
        private NumericUpDown numericUpDown_modbus_address;

        /// <summary>
        /// Holds the defaults built from 0 until saved settings are loaded or the user saves.
        /// </summary>
        Utils.structComSettings hCom = new Utils.structComSettings(0);
        public FormComSettings()
        {
            InitializeComponent();
            if (!Properties.Settings.Default.COM_NAME.Equals("NONE"))
            {
                hCom = Utils.loadComSettings();
                controlComSettings1.setComSettings(hCom);
                numericUpDown_modbus_address.Value = hCom.iAddress;
            }
        }

        private void button_save_Click(object sender, EventArgs e)
        {
            hCom = controlComSettings1.getComSettings();
            // The spinner allows 0 to 255, so the value fits in a byte.
            hCom.iAddress = (byte)numericUpDown_modbus_address.Value;
            Utils.saveComSettings(hCom);
            // The settings are saved before the connection is created from them.
            Program.createConnection(hCom);
            Program.fWindow_Main.tool_textbox_modbus_id.Text = hCom.iAddress.ToString();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            button_save = new Button();
            controlComSettings1 = new ControlComSettings();
            label1 = new Label();
            numericUpDown_modbus_address = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)numericUpDown_modbus_address).BeginInit();
            SuspendLayout();
            // 
            // button_save
            // 
            button_save.Anchor = AnchorStyles.Right;
            button_save.Location = new Point(114, 208);
            button_save.Name = "button_save";
            button_save.Size = new Size(100, 24);
            button_save.TabIndex = 2;
            button_save.Text = "Сохранить";
            button_save.UseVisualStyleBackColor = true;
            button_save.Click += new EventHandler(button_save_Click);
            // 
            // controlComSettings1
            // 
            controlComSettings1.Location = new Point(12, 12);
            controlComSettings1.Name = "controlComSettings1";
            controlComSettings1.Size = new Size(202, 168);
            controlComSettings1.TabIndex = 3;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(24, 187);
            label1.Name = "label1";
            label1.Size = new Size(45, 13);
            label1.TabIndex = 4;
            label1.Text = "Modbus";
            // 
            // numericUpDown_modbus_address
            // 
            numericUpDown_modbus_address.Location = new Point(86, 179);
            numericUpDown_modbus_address.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numericUpDown_modbus_address.Name = "numericUpDown_modbus_address";
            numericUpDown_modbus_address.Size = new Size(76, 20);
            numericUpDown_modbus_address.TabIndex = 5;
            numericUpDown_modbus_address.TextAlign = HorizontalAlignment.Center;
            // 
            // FormComSettings
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(226, 245);
            Controls.Add(numericUpDown_modbus_address);
            Controls.Add(label1);
            Controls.Add(button_save);
            Controls.Add(controlComSettings1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormComSettings";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Настройки подключения";
            ((System.ComponentModel.ISupportInitialize)numericUpDown_modbus_address).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
