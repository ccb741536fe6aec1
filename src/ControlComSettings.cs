using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace Allebex
{
    /// <summary>
    /// Элемент выбора параметров COM порта (порт, скорость, чётность, стоп-биты, биты данных, таймаут)
    /// </summary>
    public partial class ControlComSettings : UserControl
    {
        public ControlComSettings()
        {
            InitializeComponent();

            // Списки значений. Чётность - имена перечисления Parity, которые разбирает createConnection
            this.comboBox_port.Items.AddRange(SerialPort.GetPortNames());
            this.comboBox_parity.Items.AddRange(Enum.GetNames(typeof(Parity)));

            // Значения по умолчанию, пока настройки не сохранены
            Utils.structComSettings hDefault = new Utils.structComSettings(1);
            if (this.comboBox_port.Items.Count > 0)
            {
                hDefault.sName = this.comboBox_port.Items[0].ToString();
            }
            setComSettings(hDefault);
        }

        /// <summary>
        /// Показать настройки порта
        /// </summary>
        public void setComSettings(Utils.structComSettings hComSettings)
        {
            this.comboBox_port.Text = hComSettings.sName;
            this.comboBox_speed.Text = hComSettings.iSpeed.ToString();
            this.comboBox_parity.Text = hComSettings.sParity;
            this.comboBox_stopbits.Text = hComSettings.sSbits;
            this.comboBox_databits.Text = hComSettings.iDatabits.ToString();
            this.numericUpDown_timeout.Value = hComSettings.iTimeout_msec;
        }

        /// <summary>
        /// Получить выбранные настройки порта. Адрес Modbus задаётся в окне настроек
        /// </summary>
        public Utils.structComSettings getComSettings()
        {
            Utils.structComSettings hComSettings = new Utils.structComSettings(1);
            hComSettings.sName = this.comboBox_port.Text;
            hComSettings.iSpeed = uint.Parse(this.comboBox_speed.Text);
            hComSettings.sParity = this.comboBox_parity.Text;
            hComSettings.sSbits = this.comboBox_stopbits.Text;
            hComSettings.iDatabits = byte.Parse(this.comboBox_databits.Text);
            hComSettings.iTimeout_msec = (ushort)this.numericUpDown_timeout.Value;
            return hComSettings;
        }
    }
}
