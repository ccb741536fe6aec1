using System.IO.Ports;

namespace Allebex
{
    /// <summary>
    /// Соединение с прибором: последовательный порт, через который ModbusOperations ведут обмен
    /// </summary>
    public class Connection
    {
        public SerialPort Port; // Настроенный порт (создаётся в createConnection)

        /// <summary>
        /// Открытие порта. Уже открытый порт не открывается повторно (writeCodeToDevice вызывается при открытом порте)
        /// </summary>
        public void OpenPort()
        {
            if (!Port.IsOpen)
            {
                Modbus.OpenPort(Port);
            }
        }

        /// <summary>
        /// Закрытие порта. Закрытый порт не трогаем
        /// </summary>
        public void ClosePort()
        {
            if (Port.IsOpen)
            {
                Modbus.ClosePort(Port);
            }
        }
    }
}
