using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using static Allebex.Utils;

namespace Allebex
{
    static class Program
    {
        public const string SYSTEMSTRING = "Pavel";

        public static bool IS_RUNNING = false; //Идет ли в данный момент обмен
        public static int ERROR_COUNT = 0;          // Ошибки обмена
        public static int MAX_COUNT = 10;          // Количество ошибок
        public static Connection hConnection = null;
        public static byte MODBUS_ADDRESS = 1;   // Адрес Modbus
        public static uint DEVICE_DISABLE_FEATURES = 0u; // Маска "отключить возможности"

        // Коды цветов сообщений printLog
        public enum defColors
        {
            WARNING = 1,    // Оранжевый
            FAILURE = 2,    // Красный
            GOOD = 3,       // Синий
        }

        // Основные структуры устройства
        public static Utils.structDgsConfig hDgsConfig = new Utils.structDgsConfig(1);         // Конфигурация устройства
        public static Utils.structSensorUsage hSensor = new Utils.structSensorUsage(1);     // Настройка датчика
        public static Utils.structMipexUsage hMipex = new Utils.structMipexUsage(1);       // Настройка миpекса 
        public static Utils.structComSettings hPortSettings = new Utils.structComSettings(1);  // Настройки порта

        /// <summary>
        /// Указатели на главное окно и окно настройки калибровок
        /// </summary>
        public static FormMainView fWindow_Main = null; // Главное окно 
        public static FormCalibrate fWindow_Calibrate = null; // Окно настройки калибровок


        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();  // Включение визуальных стилей
            // This must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);

            fWindow_Main = new FormMainView(); // Создаем объект главного окна
            fWindow_Main.updateAdminMode();

            Application.Run(fWindow_Main);     // Запуск основного окна приложения
        }



        private static void showMessagePortError(string sMessage)
        {
        }


        /// <summary>
        ///  Вывод сообщений в консоль
        /// </summary>
        /// <param name="sMessage"></param>
        /// <param name="iCode"></param>
        public static void printLog(string sMessage, int iCode)
        {
            DateTime hTime = DateTime.Now;
            System.Drawing.Color hColor = System.Drawing.Color.Black;

            Console.WriteLine(sMessage);

            // 0 is black, 1 orange, 2 red, and any other code blue.
            switch (iCode)
            {
                case 0:
                    hColor = System.Drawing.Color.Black;
                    break;
                case (int)defColors.WARNING:
                    hColor = System.Drawing.Color.DarkOrange;
                    break;
                case (int)defColors.FAILURE:
                    hColor = System.Drawing.Color.DarkRed;
                    break;
                default:
                    hColor = System.Drawing.Color.DarkBlue;
                    break;
            }

            try // Попытка добавить данные в консоль. Данный способ помогает избежать ошибок в случае закрытия и открытия окна логов
            {
                if (fWindow_Main == null)
                {
                    fWindow_Main = new FormMainView(); // Создаем объект главного окна
                }

                // The caret is moved to the end so the colour applies only to the appended line,
                // then the default colour is restored for later text.
                fWindow_Main.textBox_logs.SelectionStart = fWindow_Main.textBox_logs.TextLength;
                fWindow_Main.textBox_logs.SelectionLength = 0;
                fWindow_Main.textBox_logs.SelectionColor = hColor;
                fWindow_Main.textBox_logs.AppendText("[" + hTime.ToString("HH:mm:ss") + "] " + sMessage + "\n");
                fWindow_Main.textBox_logs.SelectionColor = fWindow_Main.textBox_logs.ForeColor;
            }
            catch(Exception)
            {
         
            }
           
        }

        /// <summary>
        /// Подготовка и создание соединения. Присваивает объекту hConnection созданный экземпляр
        /// </summary>
        public static bool createConnection(Utils.structComSettings hComSettings)
        {
            StopBits stopBits = StopBits.None;
            // Any other string gives StopBits.None, which SerialPort rejects, so the catch below
            // logs the error and returns false.
            switch (hComSettings.sSbits)
            {
                case "1": { stopBits = StopBits.One; break; }
                case "1.5": { stopBits = StopBits.OnePointFive; break; }
                case "2": { stopBits = StopBits.Two; break; }
                default: { stopBits = StopBits.None; break; }
            }

            // Создаем содинение
            try
            {
                // The port is only configured here, not opened.
                hConnection = new Connection
                {
                    Port = new SerialPort()
                    {
                        PortName = hComSettings.sName,          // Номер порта 
                        BaudRate = (int)hComSettings.iSpeed,     // Скорость порта
                        DataBits = hComSettings.iDatabits,  // Кол-во бит данных
                        ReadTimeout = hComSettings.iTimeout_msec, // Таймер 
                        WriteTimeout = hComSettings.iTimeout_msec, // Таймер 
                        Parity = (Parity)Enum.Parse(typeof(Parity), hComSettings.sParity), // Чётность 
                        StopBits = stopBits                                         // Кол-во стоп-битов  
                    }
                };
            }
            catch (Exception ex)
            {
                Program.printLog("Ошибка создания соединения: " + ex.Message, (int)defColors.FAILURE);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Получение даты и времени компиляции
        /// </summary>
        public static DateTime GetLinkerTime(this Assembly assembly, TimeZoneInfo target = null)
        {
            var filePath = assembly.Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;

            var buffer = new byte[2048];

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                stream.Read(buffer, 0, 2048);

            // The DOS header stores the PE header's file offset at byte 60, and the linker
            // timestamp sits 8 bytes past the "PE\0\0" signature. For example, a stored offset of
            // 128 means the timestamp is read at byte 136. Both reads must fall within the first
            // 2048 bytes, or ToInt32 throws.
            var offset = BitConverter.ToInt32(buffer, c_PeHeaderOffset);
            var secondsSince1970 = BitConverter.ToInt32(buffer, offset + c_LinkerTimestampOffset);
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // The timestamp counts seconds since 1970 UTC and is shifted into the target zone, or
            // the local zone when none is given.
            var linkTimeUtc = epoch.AddSeconds(secondsSince1970);

            var tz = target ?? TimeZoneInfo.Local;
            return TimeZoneInfo.ConvertTimeFromUtc(linkTimeUtc, tz);
        }
    }
}
