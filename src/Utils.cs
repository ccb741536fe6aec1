using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Allebex
{
    public static class Utils
    {
        //КОДЫ ВВОДИМЫХ ПАРАМЕТРОВ
        public enum eGain
        {
            /// <summary>
            /// Values are indexes into listKy, in the same order.
            /// </summary>
            GAIN_ExtR = 0,
            GAIN_2_75k = 1,
            GAIN_3_5k = 2,
            GAIN_7k = 3,
            GAIN_14k = 4,
            GAIN_35k = 5,
            GAIN_120k = 6,
            GAIN_350k = 7,
        };

        public enum eRLoad
        {
            /// <summary>
            /// Values are indexes into listRn, in the same order.
            /// </summary>
            RLOAD_10R = 0,
            RLOAD_33R = 1,
            RLOAD_50R = 2,
            RLOAD_100R = 3
        }

        public enum eFET
        {
            Disabled = 0,
            Enabled = 1
        }

        public enum eBias
        {
            /// <summary>
            /// Values are list positions, not percentages. For example, BIAS_4 = 3 matches entry 3
            /// of listBias, "4%".
            /// </summary>
            BIAS_0 = 0,
            BIAS_1 = 1,
            BIAS_2 = 2,
            BIAS_4 = 3,
            BIAS_6 = 4,
            BIAS_8 = 5,
            BIAS_10 = 6,
            BIAS_12 = 7,
            BIAS_14 = 8,
            BIAS_16 = 9,
            BIAS_18 = 10,
            BIAS_20 = 11,
            BIAS_22 = 12,
            BIAS_24 = 13,
        }

        public enum eBiasSign
        {
            Negative = 0,
            Positive = 1,
        }
        public enum eZeroOffset
        {
            /// <summary>
            /// Values are indexes into listIntZ, in the same order.
            /// </summary>
            INTZ_20 = 0,
            INTZ_50 = 1,
            INTZ_67 = 2,
            INTZ_ByPass = 3
        }

        public enum eVrefSource
        {
            REF_SRC_Int = 0,
            REF_SRC_Ext = 1,
        }

        public enum eCodeReport
        {
            READED_INPUT = 0,
            CONNECTED = 1,
            READED_CONFIG = 2,
            WRITED_CONNECTION = 3,
            WRITED_SERIAL = 4,
            WRITED_PARAMS = 5,
            WRITED_ALL = 6,
            CHANGED_MODE = 7,
            CAL_START_4mA = 8,
            CAL_START_20mA = 9,
            CAL_END_4mA = 10,
            CAL_END_20mA = 11,
            CAL_TEST_4mA = 12,
            CAL_TEST_20mA = 13,
            CAL_TEST_XmA = 14,
            CAL_TEST_CANCEL = 15,
            CAL_START_C = 16,
            CAL_END_C = 17,
            SAVE_UIDS = 18,
            LED_ON = 98,
            LED_OFF = 99,
            FAILED = 100,
        }

        public enum StatusMessages
        {
            /// <summary>
            /// Values run from 0 to 12 in the same order as the 13 entries of listStatusMipex.
            /// </summary>
            STATUS_BIT_MAIN_INIT = 0,
            STATUS_BIT_MAIN_RUN,
            STATUS_BIT_MAIN_MODE,
            STATUS_BIT_MAIN_ERROR,
            STATUS_BIT_ERROR_OVER,
            STATUS_BIT_ERROR_LMP,
            STATUS_BIT_ERROR_STLM,
            STATUS_BIT_ERROR_ADS,
            STATUS_BIT_ERROR_STU_3V,
            STATUS_BIT_ERROR_STU_5V,
            STATUS_BIT_ERROR_STU_HEAT,
            STATUS_BIT_ERROR_STU_BRIDGE,
            STATUS_BIT_NO_SENSOR,
        }

        public enum eModeCalib
        {
            Нет = 0,
            Подача_4мА = 1,
            Подача_20мА = 2,
            Калибровка_4мА = 3,
            Калибровка_20мА = 4,
            Подача_концентрации = 5,
            Подача_нуля = 6,
            Калибровка_концентрации = 7,
            Калибровка_нуля = 8,
            Тестирование_4мА = 9,
            Тестирование_20мА = 10,
            Тестирование_ХмА = 11,
            Тестирование_Отмена = 12,
            Подача_концентрации_FF = 13,
            Калибровка_концентрации_FF = 14,
            Ожидание = 15,
        }

        public enum eUnitsDGS
        {
            Об_Д = 0,
            PPM = 1,
            PPB = 2,
            НКПР = 3,
            G_CM3 = 4,
            uG_M3 = 5,
            млн_1 = 6,
            VOL = 7,
            LEL = 8,
        }

        public enum eSensorType
        {
            Отключен = 0,
            Электрохимия = 1,
            Электрохимия_O2 = 2,
            Пеллистор = 3,
            Мипекс = 4,
            Фид = 5,
            Динамент = 6,
            Хладон = 7,
            SGX = 8,
        }
        /// <summary>
        /// Доступные для выбора не любого устройства газы
        /// </summary>
        public enum eGasType
        {
            Польз_Пеллистор = 0,        //пользовательский пеллистор например 150%
            Польз_Электрохимия = 1,     //пользовательская электрохимия например 200 ppm H2S
            Польз_Кислород = 2,         //пользовательский кислород т.е. 25% диапазон сенсора до 31%
            Газ_CH = 3,
            Газ_O2 = 4,
            Газ_H2S = 5,
            Газ_NO = 6,
            Газ_NO2 = 7,
            Газ_CL2 = 8,
            Газ_NH3 = 9,
            Газ_CO = 10,
            Газ_CO2 = 11,
        }

        public enum eSubscriptCode
        {
            /// <summary>
            /// All codes are below 32, so they never overlap printable ASCII in
            /// shortArrToAscii_Subscript. The digit codes are not in numeric order, so look each
            /// one up rather than computing it from its digit.
            /// </summary>
            SubscriptX = 7,
            SubscriptY = 8,
            Subscript0 = 29,    //0 может трактовать как завершение строки
            Subscript1 = 28,    //1
            Subscript2 = 12,    //2
            Subscript3 = 14,    //3
            Subscript4 = 9,     //4
            Subscript5 = 16,    //5
            Subscript6 = 20,    //6
            Subscript7 = 21,    //7
            Subscript8 = 23,    //8
            Subscript9 = 26,    //9
        }

        public enum eModeSensor
        {
            /// <summary>
            /// Values are indexes into listMode, in the same order.
            /// </summary>
            MODE_Sleep = 0,
            MODE_2Lead = 1,
            MODE_Standby = 2,
            MODE_3Lead = 3,
            MODE_Temp_Mess1 = 4,
            MODE_Temp_Mess2 = 5,
        }


        //ТИПЫ ВЕРИФИКАЦИЙ ДЛЯ КАЛИБРОВКИ
        public enum SecureCode
        {
            /// <summary>
            /// Several names share one value, for example DEF_CODE_MODE_UNLOCK and
            /// CODE_OPTION_SENSOR, and each CODE_LMP_SET_x with its CODE_LMP_SET_ucx. For such
            /// values, ToString and Enum.GetName may return either name. Compare by value, not by
            /// name.
            /// </summary>
            DEF_CODE_MODE_UNLOCK = 0xFACD,
            DEF_CODE_MODE_LOCK = 0x0000,
            CODE_CALIB_GAS_CONC_AC = 0x64DE,
            CODE_MODE_INIT_MIPEX = 0x93BE,
            CODE_MODE_DIRECT_MIPEX = 0xBC53,
            CODE_LMP_SET_RLoad = 0x2000,
            CODE_LMP_SET_Gain = 0x2001,
            CODE_LMP_SET_Bias = 0x2002,
            CODE_LMP_SET_BiasSign = 0x2003,
            CODE_LMP_SET_IntZ = 0x2004,
            CODE_LMP_SET_Source = 0x2005,
            CODE_LMP_SET_FET = 0x2006,
            CODE_CALIB_GAS_ZERO = 0x185D,
            CODE_CALIB_GAS_CONC = 0x64C4,
            CODE_CALIB_Iout_4mA = 0x5530,
            CODE_CALIB_Iout_20mA = 0x55C3,
            CODE_CALIB_Iout_Test = 0x3535,
            CODE_CALIB_SAVE = 0x7294,
            CODE_OPTION_SENSOR = 0xFACD,
            CODE_DIRECT_PORT = 0xBC53,
            CODE_CALIB_SAVE_UID_M = 0x1285,
            CODE_CALIB_SAVE_UID_S = 0xBF38,
            CODE_CALIB_SAVE_UID_A = 0x7A47,

            CODE_LMP_SET_ucRLoad = 0x2000,
            CODE_LMP_SET_ucGain = 0x2001,
            CODE_LMP_SET_ucBias = 0x2002,
            CODE_LMP_SET_ucBiasSign = 0x2003,
            CODE_LMP_SET_ucIntZ = 0x2004,
            CODE_LMP_SET_ucSource = 0x2005,
            CODE_LMP_SET_ucFET = 0x2006,
            CODE_LMP_SET_ucMode = 0x2007,
            CODE_MOTOHOURS_RESET = 0x0770,
            CODE_MANUAL_HEAT = 0x7EED,
            CODE_SET_SERIAL_NUMBER = 0xB0A0,
            CODE_CALIB_tTAB_Z_SAVE = 0x3DAF,
            CODE_CALIB_tTAB_Z_PUT = 0x5580,
            CODE_CALIB_tTAB_Z_CLR = 0x558F,
            CODE_CALIB_tTAB_C_SAVE = 0x3D59,
            CODE_CALIB_tTAB_C_PUT = 0x6580,
            CODE_CALIB_tTAB_C_CLR = 0x658F,
            CODE_LINEAR_ADD = 0x2508,
            CODE_LINEAR_CLEAR = 0xDEAD,
            CODE_LINEAR_SAVE = 0x7AB1,
        }

        public enum eDisablesFields
        {
            /// <summary>
            /// These values are bit positions in Program.DEVICE_DISABLE_FEATURES read with
            /// BitOperations.getBit, as isOptosense is in shortArrToAscii_Subscript.
            /// </summary>
            DISABLE_20mA = 0,
            DISABLE_Conc_mg = 1,
            DISABLE_HiRange = 2,
            DISABLE_Tables = 3,
            isOptosense = 4,
        }

        /// <summary>
        /// Структура для сохранения настроек прибора
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structDgsConfig
        {
            /// <summary>
            /// Sequential layout with Pack = 1 means no padding between fields, and each ByValArray
            /// is inlined with its fixed count. Field order and array sizes set the marshaled byte
            /// layout. When marshaled, each array must have exactly its SizeConst length, or
            /// marshaling throws.
            /// </summary>
            public ushort Config_ID;                //Идентификатор настроек хранится тут
            public ushort Config_RS_AddressAndSpeed;
            public ushort Config_HART_Address;      //Hart адрес устройства. Пока нет
            public ushort Config_State;             //Status Byte как в HART устройстве
            public ushort Config_Settings;          //Доп настройки прибора см.битовые поля
            public ushort Config_ValueLow;          //Паспортное значение нижней границы диапазона измерений
            public ushort Config_ValueHigh;         //Паспортное значение верхней границы диапазона измерений
            public ushort Config_Limit1;            //Предупредительный порог
            public ushort Config_Limit2;            //Аварийный порог
            public ushort Config_Histerezis;        //используется для того чтобы не проходя порог 2 выключить его. (Реле выключается по заднему фронту)
            public ushort Config_TimeLimit;         //Время удержания обоих порогов Если =0 то порог защелкивается. Пока не работает
            public ushort Config_TimeReset;         //Время удержания после съема аварии. Пока не работает
            public ushort Config_Calib_Mode;        //Код активации калибровки бит 15=1 остальные биты код калибровки записи
            public ushort Config_Calib_Conc;        //Концентрация подаваемая для калибровки одна на все режимы
            public ushort Config_Calib_MagnetConc;  //Уровень магнита в % от шкалы. Константа в коде (порог включения)
            public ushort Config_Iout_Init;         //Ток выходной батарейный в стадии инициализации модуля. сохраняется в EEPROM
            public ushort Config_Iout_Service;      //Ток выходной батарейный в сервисном режиме. сохраняется в EEPROM
            public ushort Config_Iout_Measure;      //Ток выходной в рабочем режиме для HART версии. Для кошки не надо
            public ushort Config_DeadZone;          //Порог после которого разрешается измерение состояния датчика
            public ushort Config_KoeffScale;        //Коэффициент пересчета %. Какой диапазон выбран в кошках.
            public ushort Config_KoeffScale_Sensor;//Коэффициент пересчета для значения для конкретного сенсора (т.е. 2 или 3)
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] Config_About;           //Для справочной информации о приборе. Инвентарный номер, Место установки и пр
            public ushort Config_SensorType;        //Код типа сенсора eSensorType
            public ushort Config_Ky_Rn;             //текущие значения усиления и сопротивления нагрузки
            public ushort Config_Bias;              //Биварийное напряжение
            public ushort Config_ADC_Lo;            //Усреднённый ADC
            public ushort Config_ADC_Hi;
            public ushort Config_Source_IntZ;       //Выбор источника виртуального нуля
            public ushort Config_Mode_FET;          //Доп параметры - положение ключа в сборке и код функционирования

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public ushort[] Config_GasName;         //Наименование измеряемого газа (8 байт через пробел, кодировка %UTF-8)
            public ushort Config_Serial_Lo;         //Заводской номер. Часть 2. Тоже в формате как и значения
            public ushort Config_Serial_Hi;         //Заводской номер. Часть 1 Hi = 25151.322 т.е. разряды 25151, а Lo 322. Во Float = Hi.Lo
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public ushort[] Config_CorrectZero;     //Таблица смещения нуля
            /// <summary>
            /// These two fields are 4-byte ints, unlike the 2-byte ushorts around them, so each
            /// takes the room of two words in the layout.
            /// </summary>
            public int Config_Point20mA;          //Точка которая соответствует 20мА для расчета тока. Как правило это верхняя концентрация диапазона измерений (1024)
            public int Config_RangeMeasure;       //Диапазон измерения в единицах Point20mA
            
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] CorrectTable_TempZero;  //Таблица поправок от температуры для кошки ноль
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ushort[] CorrectTable_TempConc;  //Таблица поправок от температуры для кошки концентрация 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public ushort[] CorrectTable_Linear;    //Таблица поправок линейная линейной интерполяции для сенсоров
            public ushort Config_Unit_Mode;         //Физ.лица измерения и ключ в сборке. ДопИнфо[0]
            //Следующая часть это для чтение из устройства. В устройство не записываем
            /*
             * Сновая часть структуры данных которые опрашиваются из датчика
             */
            public ushort Input_DeviceID;           //ID устройства
            public ushort Input_Serial_Lo;          //Заводской номер. Часть 2. Тоже в формате как и значения
            public ushort Input_Serial_Hi;          //Заводской номер. Часть 1 Hi = 25151.322 т.е. разряды 25151, а Lo 322. Во Float = Hi.Lo
            public ushort Input_Version_Software;   //Версия прошивки
            public ushort Input_Version_Build;      //Версия Build прошивки
            public ushort Input_I_out;              //Текущий ток в мкА
            public ushort Input_State_Lo;           //Status Byte
            public ushort Input_State_Hi;           //Status Byte
            public ushort Input_Temp;               //Температура платы
            public ushort Input_Sensor_Temp;        //Температура которая относится к сенсору - информативно для персонала 
            public ushort Input_Sensor_Type;        //Тип подключенного сенсора 
            public ushort Input_Sensor_Conc;        //Концентрация с сенсора если его входные регистры совпадают с содержимым здесь
            public ushort Input_Sensor_State;       //На случай если сенсор неисправен и плата так же сигнализирует об этом. 
            public ushort Input_Sensor_Version_Software;    //Версия прошивки сенсора
            public ushort Input_Sensor_Version_Build;       //Версия Build прошивки сенсора
            public ushort Input_Sensor_LevelConnect;        //Уровень сигнала связи с платой
            public ushort Input_Sensor_Unit;                //Единицы измерения установленные в сенсоре. они должны совпадать с Config_Settings
            public ushort Input_U_24V;              //Напряжения 24В.
            public ushort Input_U_3V;               //Напряжение питания АЦП 3.3В
            public ushort Input_U_5V;               //Напряжение питания датчика 5В
            public ushort Input_U_heat;             //Напряжение питания нагревателя
            public ushort Input_I_out_A;            //Ток выходной цепи  4-20
            public ushort Input_U_out_V;            //Напряжение выхода в цепи  4-20
            public ushort Input_DAC_Status;         //Состояние ЦАП
            public ushort Input_Iout_4mA_Value;     //Какое значение выходного тока 4мА на данный момент
            public ushort Input_Iout_4mA_DAC;       //Для выхода 4мА какое значение подается с ЦАП
            public ushort Input_Iout_4mA_ADC;       //Для выхода 4мА какое значение читается с АЦП датчика
            public ushort Input_Iout_20mA_Value;    //Какое значение выходного тока 20мА на данный момент
            public ushort Input_Iout_20mA_DAC;      //Для выхода 20мА какое значение подается с ЦАП 
            public ushort Input_Iout_20mA_ADC;      //Для выхода 20мА какое значение читается с АЦП для положительного тока и с uA для отрицательного
            public ushort Input_Conc_mg_Lo;         //Уровень концентрации в mg/m3 часть Lo
            public ushort Input_Conc_mg_Hi;         //Уровень концентрации в mg/m3 часть Hi. Пишем понятный флоат
            public ushort Hold_calib_conc;          //Подано газа на данный момент. использую regHoldRegisters[31]
            public ushort Hold_PID_time_mes;        //время на которое запущена подача газа. Использую regHoldRegisters[30]
            public ushort Hold_PID_interval;        //интеграл пид регулятора. используется regHoldRegisters[29]

            /// <summary>
            /// The byte argument is ignored. It exists only so a struct constructor can be declared
            /// here, since a struct cannot have a custom parameterless constructor.
            /// default(structDgsConfig) leaves every array null, so use this constructor wherever
            /// the arrays will be marshaled, serialized or indexed.
            /// </summary>
            public structDgsConfig(byte num)
            {
                Config_ID = 0;
                Config_RS_AddressAndSpeed = 0;
                Config_HART_Address = 0;
                Config_State = 0;
                Config_Settings = 0;
                Config_ValueLow = 0;
                Config_ValueHigh = 0;
                Config_Limit1 = 0;
                Config_Limit2 = 0;
                Config_Histerezis = 0;
                Config_TimeLimit = 0;
                Config_TimeReset = 0;
                Config_Calib_Mode = 0;
                Config_Calib_Conc = 0;
                Config_Calib_MagnetConc = 0;
                Config_Iout_Init = 0;
                Config_Iout_Service = 0;
                Config_Iout_Measure = 0;
                Config_DeadZone = 0;
                Config_KoeffScale = 0;
                Config_KoeffScale_Sensor = 0;
                Config_About = new ushort[8];
                Config_SensorType = 0;
                Config_Ky_Rn = 0;
                Config_Bias = 0;
                Config_Source_IntZ = 0;
                Config_Mode_FET = 0;
                Config_GasName = new ushort[8];
                Config_Serial_Lo = 0;
                Config_Serial_Hi = 0;
                Config_CorrectZero = new ushort[13];
                Config_Point20mA = 0;
                Config_RangeMeasure = 0;
                CorrectTable_TempZero = new ushort[16];
                CorrectTable_TempConc = new ushort[16];
                CorrectTable_Linear = new ushort[32];
                Config_Unit_Mode = 0;
                Input_DeviceID = 0;
                Input_Serial_Lo = 0;
                Input_Serial_Hi = 0;
                Input_Version_Software = 0;
                Input_Version_Build = 0;
                Input_I_out = 0;
                Input_State_Lo = 0;
                Input_State_Hi = 0;
                Input_Temp = 0;
                Input_Sensor_Temp = 0;
                Input_Sensor_Type = 0;
                Input_Sensor_Conc = 0;
                Input_Sensor_State = 0;
                Input_Sensor_Version_Software = 0;
                Input_Sensor_Version_Build = 0;
                Input_Sensor_LevelConnect = 0;
                Input_Sensor_Unit = 0;
                Input_U_24V = 0;
                Input_U_3V = 0;
                Input_U_5V = 0;
                Input_U_heat = 0;
                Input_I_out_A = 0;
                Input_U_out_V = 0;
                Input_DAC_Status = 0;
                Input_Iout_4mA_Value = 0;
                Input_Iout_4mA_DAC = 0;
                Input_Iout_4mA_ADC = 0;
                Input_Iout_20mA_Value = 0;
                Input_Iout_20mA_DAC = 0;
                Input_Iout_20mA_ADC = 0;
                Input_Conc_mg_Hi = 0;
                Input_Conc_mg_Lo = 0;
                Hold_PID_interval = 0;
                Hold_PID_time_mes = 0;
                Config_ADC_Lo = 0;
                Config_ADC_Hi = 0;
                Hold_calib_conc = 0;
            }
        }

        /// <summary>
        /// Структура для хранения настроек COM порта
        /// </summary>
        public struct structComSettings
        {
            public string sName;
            public uint iSpeed;
            public string sParity;
            public string sSbits;
            public byte iDatabits;
            public ushort iTimeout_msec;
            public byte iAddress;

            /// <summary>
            /// The argument is ignored. The defaults are 9600 baud, 8 data bits, no parity, 1 stop
            /// bit, a 1000 ms timeout and Modbus address 1. The port name "None" is not a real port
            /// until one is chosen.
            /// </summary>
            public structComSettings(byte n)
            {
                sName = "None";
                iSpeed = 9600;
                sParity = "None";
                sSbits = "1";
                iDatabits = 8;
                iTimeout_msec = 1000;
                iAddress = 1;
            }
        }

        /// <summary>
        /// Значки нижнего индекса
        /// </summary>
        public static List<char> listSubscriptLetters = new List<char>()
        {
            'x',
            'y',
            '₀',  //0
            '₁',  //1
            '₂',  //2
            '₃',  //3
            '₄',  //4
            '₅',  //5
            '₆',  //6
            '₇',  //7
            '₈',  //8
            '₉',   //9
        };

        /// <summary>
        /// Доступные для выбора типы измеряемых газов
        /// </summary>
        public static List<string> listGasType = new List<string>()
        {
            "Польз.",
            "Польз.",
            "Польз.",
            "CxHy",
            "O₂",
            "Cl₂",
            "CO",
            "H₂S",
            "NO₂",
            "NO",
            "SO₂",
            "Cl",
            "HN",
            "NH₃",
            "CO₂",
            "Hx",
            "O₃",
            "O₂",
        };

        /// <summary>
        /// Массив сообщений о статусе датчика
        /// </summary>
        public static List<string> listStatusMipex = new List<string>()
        {
            "Инициализация модуля",
            "Рабочий цикл запущен",
            "Сервисный режим",
            "Признак наличия каких либо неисправностей",
            "Превышение сигнала",
            "Нет связи с ОУ",
            "Нет связи с датчиком температуры",
            "Нет связи с АЦП",
            "Питание 3.3В не в допуске",
            "Питание 5.0В не в допуске (внешнее)",
            "Питание нагревателя не в допуске",
            "Питание измерительного моста не в допуске",
            "Нет подключенного сенсора либо сенсор повреждён",
        };

        /// <summary>
        /// Состояние сенсора системе
        /// </summary>
        public static List<string> listSensorStatus = new List<string>()
        {
            "Инициализация модуля",
            "Рабочий цикл запущен",
            "Cервисный режим",
            "Признак наличия каких либо неисправностей",
            "Превышение сигнала",
            "Нет связи с ОУ",
            "Нет связи с датчиком температуры",
            "Нет связи с АЦП",
            "Питание 3.3В не в допуске",
            "Питание 5.0В не в допуске (внешнее)",
            "Питание нагревателя не в допуске",
            "Питание измерительного моста не в допуске",
            "Нет подключенного сенсора либо сенсор повреждён",
            "Проблемы с памятью AT25",
            "",
            "Питание ФИД включено"
        };

        /// <summary>
        /// Состояние устройства
        /// </summary>
        public static List<string> listStatus = new List<string>()
        {
            "Всегда 0",
            "Порог 1",
            "Порог 2",
            "Отсутствует сенсор либо он повреждён",
            "Режим \"Обслуживание\"",
            "Превышение сигнала",
            "Идёт инициализация модуля",
            "Режим 0 – рабочий, 1 - сервисный",
            "Предупреждение",
            "Нет связи с сенсором",
            "Авария (проблемы с сенсором)",
            "Не соответствует UID микроконтроллера",
            "Не соответствует UID сенсора",
            "DAC. Нет связи",
            "DAC. Не устанавливается ток. Возможно обрыв линии",
            "Признак наличия магнита"
        };

        /// <summary>
        /// Единицы измерения
        /// </summary>
        public static List<string> listUnits = new List<string>()
        {
            "%Об.д",
            "PPM",
            "PPB",
            "%НКПР",
            "G_CM3",
            "uG_M3",
            "мкг/м3",
            "млн-1",
            "%VOL",
            "мг/м3",
        };

        /// <summary>
        /// Значение номинала сопротивления нагрузки
        /// </summary>
        public static List<string> listRn = new List<string>()
        {
            "10R", 
            "33R",
            "50R",
            "100R (default)",
        };

        /// <summary>
        /// Значения усиления напряжения
        /// </summary>
        public static List<string> listKy = new List<string>()
        {
            "External resistance (default)",
            "2.75k",
            "3.5k",
            "7k",
            "14k",
            "35k",
            "120k",
            "350k",
        };
        /// <summary>
        /// Значения напряжения смещения
        /// </summary>
        public static List<string> listBias = new List<string>()
        {
            "0% (default)",
            "1%",
            "2%",
            "4%",
            "6%",
            "8%",
            "10%",
            "12%",
            "14%",
            "16%",
            "18%",
            "20%",
            "22%",
            "24%",
        };
        /// <summary>
        /// Значения смещения нуля
        /// </summary>
        public static List<string> listIntZ = new List<string>()
        {
            "20%",
            "50%",
            "67%",
            "ByPass для O2",
        };
        /// <summary>
        /// Режим работы VDD которая ключается в режиме ожидать или в течение 20 мин после подачи питания
        /// </summary>
        public static List<string> listMode = new List<string>()
        {
            "Deep Sleep",
            "2-lead ground referred galvanic cell",
            "Standby",
            "3-lead amperometric cell",
            "Temperature measurement (TIA OFF)",
            "Temperature measurement (TIA ON)",
        };


        /// <summary>
        /// Заполняет структуру данными из файла конфигурации
        /// </summary>
        /// <returns>Структура с проинициализированными настройками</returns>
        public static sPassport GetPassport()
        {
            // Builds a new passport from the current Program state on each call. The arrays made
            // by the constructor are replaced by the assignments below.
            try
            {
                //   Сбор данных паспорта
                sPassport hPassport = new sPassport(1); //Собираем для сохранения настроек
                hPassport.DgsConfig = Program.hDgsConfig;
                hPassport.Sensor = Program.hSensor;
                hPassport.Mipex = Program.hMipex;

                return hPassport;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Производит сохранение структуры в файл настроек
        /// </summary>
        /// <param name="passport">Структура паспорта</param>
        /// <param name="filename">Имя файла</param>
        public static void SavePassport(sPassport passport, string filename)
        {
            try
            {
                using (Stream s = File.OpenWrite(filename))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // BinaryFormatter stores field names, so renaming a field in sPassport or its
                    // nested structs breaks loading of files saved before the rename.
                    bf.Serialize(s, passport);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Загрузка данных их файла с сохранёнными данными
        /// </summary>
        /// <param name="filename">Имя файла</param>
        /// <returns>Функция возвращает заполненную паспортом структуру</returns>
        public static sPassport LoadPassport(string filename)
        {
            try
            {
                using (Stream s = File.OpenRead(filename))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // The binder limits which types deserialization may create from the file. A
                    // stream that names any other type fails with a SerializationException.
                    bf.Binder = new PassportBinder();
                    return (sPassport)bf.Deserialize(s);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Допускает при чтении паспорта только типы его структур
        /// </summary>
        private sealed class PassportBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Any new type that a passport field uses must be added here, or loading fails.
                Type[] allowed = { typeof(sPassport), typeof(structDgsConfig), typeof(structSensorUsage), typeof(structMipexUsage), typeof(ushort[]) };
                foreach (Type t in allowed)
                {
                    // Only the full type name is compared, and the assembly name is ignored.
                    // Nested types are named as "Allebex.Utils+sPassport", so moving or renaming
                    // these structs makes older passport files unreadable.
                    if (t.FullName == typeName)
                    {
                        return t;
                    }
                }
                throw new SerializationException("Недопустимый тип в файле паспорта: " + typeName);
            }
        }

        /*
         * Структура для сбора данных и передачи в диплом
         */
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structSensorUsage
        {
            public ushort Value;          //Концентрация
            public ushort State;          //Состояние бит0-Магнит,бит1-нулевая точка,бит2-превышениеОшибка входа в режим нуль,бит3- обрыв сенсора,бит4-предупреждение
            public ushort Temp;           //Температура на плате сенсора-она же температура диффузионной камеры
            public ushort U_3V;               //Напряжение питания датчика 3v для ГСО и 5 для ФИДа
            public ushort U_5V;               //Напряжение питания датчика 5v
            public ushort U_Sens;             //Напряжение на рабочем силектроде (не используется)
            public ushort U_Bridge1;          //Напряжение моста в точке 1
            public ushort U_Bridge2;          //Напряжение моста в точке 2
            public ushort U_Pellistor;        //Напряжение на пеллисторе
            public ushort U_Heat;             //Напряжение нагревателя 
            public ushort ADC_Lo;             //На случай если ядро словит магнит.
            public ushort ADC_Hi;
            public ushort Work_Time1;         //Время Hi наработки сенсора
            public ushort Work_Time2;         //Время Lo наработки сенсора
            public ushort Work_Conc1;         //Время Работы в Концентрации Hi
            public ushort Work_Conc2;         //Время Работы в Концентрации Lo
            public ushort Diskret;            //Необходимо не допустить молчания модуля. После каждой диагностики декрикментируется а когда = 0 то пищит свистулькой для контроля функционирования

            /// <summary>
            /// The argument is ignored, as in structDgsConfig. This struct has no arrays, so the
            /// constructor gives the same values as default.
            /// </summary>
            public structSensorUsage(byte n)
            {
                Value = 0;              //Концентрация
                State = 0;              //Состояние бит0-Магнит,бит1-нулевая точка,бит2-превышениеОшибка входа в режим нуль,бит3- обрыв сенсора,бит4-предупреждение
                Temp = 0;               //Температура на плате сенсора-она же температура диффузионной камеры
                U_3V = 0;               //Напряжение питания датчика 3v для ГСО и 5 для ФИДа
                U_5V = 0;               //Напряжение питания датчика 5v. здесь могут быть и 6.5 если ФИД. Его питание это 5 но 1.5 режется на VDD
                U_Sens = 0;             //Напряжение на рабочем силектроде
                U_Bridge1 = 0;          //Напряжение моста в точке 1
                U_Bridge2 = 0;          //Напряжение моста в точке 2
                U_Pellistor = 0;        //Напряжение на пеллисторе подаётся через резистор, итого она должна быть не менее 0,33
                U_Heat = 0;             //Напряжение нагревателя подаётся через кислородный датчик и первую R качели.
                ADC_Lo = 0;             //На случай если ядро словит магнит.
                ADC_Hi = 0;
                Work_Time1 = 0;         //Время Hi наработки сенсора
                Work_Time2 = 0;         //Время Lo наработки сенсора
                Work_Conc1 = 0;         //Время Работы в Концентрации Hi
                Work_Conc2 = 0;         //Время Работы в Концентрации Lo
                Diskret = 0;            //Необходимо не допустить молчания модуля. После каждой диагностики декрикментируется а когда = 0 то пищит свистулькой для контроля функционирования
            }
        }



        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structMipexUsage
        {
            public ushort Termo;          //Термодатчик
            public ushort St;             //Суммарное тепло
            public ushort Us;             //Удельная теплоемкость
            public ushort Uref;
            public ushort S;
            public ushort Stz;
            public ushort Stzkt;
            public ushort Conc1;          //Концентрация (1024) - 100%
            public ushort Conc;           //Концентрация
            public ushort Status;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U2, SizeConst = 4)]
            public ushort[] Serial;       //Серийный номер сенсора
            public ushort Character;
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U2, SizeConst = 3)]
            public ushort[] Type;         //Тип сенсора
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U2, SizeConst = 6)]
            public ushort[] Ver_SW;       //Версия ПО
            public ushort Serial_Hi;
            public ushort Serial_Lo;

            /// <summary>
            /// The argument is ignored. The array lengths 4, 3 and 6 must match the SizeConst
            /// values above for marshaling.
            /// </summary>
            public structMipexUsage(byte n)
            {
                Termo = 0;          //Термодатчик
                St = 0;             //Суммарное тепло
                Us = 0;             //Удельная теплоемкость
                Uref = 0;
                S = 0;
                Stz = 0;
                Stzkt = 0;
                Conc1 = 0;          //Концентрация (1024) - 100%
                Conc = 0;           //Концентрация
                Status = 0;
                Serial = new ushort[4];       //Серийный номер сенсора
                Character = 0;
                Type = new ushort[3];         //Тип сенсора
                Ver_SW = new ushort[6];       //Версия ПО
                Serial_Hi = 0;
                Serial_Lo = 0;
            }
        }

        /// <summary>
        /// Структура которую передаём в паспорт прибора. Flaot указан как [HHHH LLLL] где здесь это ushort
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct sPassport
        {
            public structDgsConfig DgsConfig;
            public structSensorUsage Sensor;
            public structMipexUsage Mipex;

            /// <summary>
            /// Builds all three nested structs with their arrays allocated. default(sPassport)
            /// would leave those arrays null.
            /// </summary>
            public sPassport(byte n)
            {
                DgsConfig = new structDgsConfig(1);
                Sensor = new structSensorUsage(1);
                Mipex = new structMipexUsage(1);
            }
        }

        /// <summary>
        /// Перевод массива в ASCII строку с заменой кодов на символы нижнего индекса
        /// </summary>
        /// <param name="array">Массив для преобразования</param>
        /// <returns>Строка в ASCII кодировке</returns>
        public static string shortArrToAscii_Subscript(ushort[] array)
        {
            // для SWAP
            if (BitOperations.getBit(Program.DEVICE_DISABLE_FEATURES, (int)eDisablesFields.isOptosense) == 1)
            {
                // When the isOptosense bit of Program.DEVICE_DISABLE_FEATURES is set, each word's
                // two bytes are swapped in the caller's own array before decoding. The loop at the
                // end swaps them back, so the array is only changed while this method runs. Both
                // checks read the flag each time, so the flag must not change between them.
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = BitOperations.SwapUInt16(array[i]);
                }
            }
            byte[] bytearray = new byte[array.Length * 2];
            // BlockCopy copies each word in memory order, which is low byte first on x86. For
            // example, the word 0x0C43 gives the bytes 0x43 and then 0x0C, and decodes to "C₂".
            // When the swap above is on, the device word 0x430C gives the same text.
            Buffer.BlockCopy(array, 0, bytearray, 0, bytearray.Length);
            string str = string.Empty;
            for (int i = 0; i < bytearray.Length; i++)
            {
                // Each byte becomes exactly one character. Bytes equal to an eSubscriptCode value
                // become the matching entry of listSubscriptLetters, and all other bytes go
                // through plain ASCII. A null array throws before any decoding.
                switch (bytearray[i])
                {
                    // The index passed to ElementAt is a position in listSubscriptLetters: 0 and 1
                    // are x and y, and 2 to 11 are the digits 0 to 9. Reordering that list changes
                    // the output here.
                    case (int)eSubscriptCode.SubscriptX:
                        str += listSubscriptLetters.ElementAt(0).ToString();
                        break;
                    case (int)eSubscriptCode.SubscriptY:
                        str += listSubscriptLetters.ElementAt(1).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript0:
                        str += listSubscriptLetters.ElementAt(2).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript1:
                        str += listSubscriptLetters.ElementAt(3).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript2:
                        str += listSubscriptLetters.ElementAt(4).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript3:
                        str += listSubscriptLetters.ElementAt(5).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript4:
                        str += listSubscriptLetters.ElementAt(6).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript5:
                        str += listSubscriptLetters.ElementAt(7).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript6:
                        str += listSubscriptLetters.ElementAt(8).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript7:
                        str += listSubscriptLetters.ElementAt(9).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript8:
                        str += listSubscriptLetters.ElementAt(10).ToString();
                        break;
                    case (int)eSubscriptCode.Subscript9:
                        str += listSubscriptLetters.ElementAt(11).ToString();
                        break;
                    default:
                        // Encoding.ASCII turns bytes above 127 into '?'. A zero byte is kept as a
                        // '\0' character in the string and does not end it.
                        str += Encoding.ASCII.GetString(new byte[] { bytearray[i] });
                        break;
                }

            }
            // для SWAP
            if (BitOperations.getBit(Program.DEVICE_DISABLE_FEATURES, (int)eDisablesFields.isOptosense) == 1)
            {
                // Restores the original byte order of the caller's array, undoing the swap done
                // before decoding.
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = BitOperations.SwapUInt16(array[i]);
                }
            }
            return str;
        }

        /// <summary>
        /// Обычный перевод массива в ASCII строку для сообщения
        /// </summary>
        /// <param name="array">Массив для преобразования</param>
        /// <returns>Строка в ASCII кодировке</returns>
        public static string shortArrToAscii(ushort[] array)
        {
            // No subscript mapping and no byte swap are done here. Bytes come out low byte first,
            // bytes above 127 become '?', and zero bytes stay in the string as '\0'.
            byte[] bytearray = new byte[array.Length * 2];
            Buffer.BlockCopy(array, 0, bytearray, 0, bytearray.Length);
            return Encoding.ASCII.GetString(bytearray);
        }

        /// <summary>
        /// Returns false if the speed or data bits are 0, if parity or stop bits equal the exact
        /// string "NONE", or if the stored port name is not among the ports Windows reports now.
        /// False blocks writing to the device.
        /// </summary>
        public static bool checkComName()
        {
            // если пусто не верен заполнен какой то параметр команду записи блокируем
            if (Properties.Settings.Default.COM_SPEED == 0)
            {
                return false;
            }
            if (Properties.Settings.Default.COM_PARITY == "NONE")
            {
                return false;
            }
            if (Properties.Settings.Default.COM_STOPBIT == "NONE")
            {
                return false;
            }
            if (Properties.Settings.Default.COM_DATABIT == 0)
            {
                return false;
            }

            // The port list is read fresh on each call, so a USB adapter that was unplugged makes
            // this return false. Name matching is exact and case-sensitive.
            string[] ports = SerialPort.GetPortNames();
            string SearchPort = Properties.Settings.Default.COM_NAME;
            if (Array.FindAll(ports, s => s.Equals(SearchPort)).Length == 0)
            {
                // порт не обнаружен. команду на запись блокируем
                return false;
            }
            return true;
        }

        public static bool saveModbusId(byte ModbusID)
        {
            try
            {
                // The in-memory address is changed before Save. If Save throws, MODBUS_ADDRESS
                // already holds the new value while the method returns false.
                Program.MODBUS_ADDRESS = ModbusID;
                Allebex.Properties.Settings.Default.COM_ADDRESS = ModbusID;
                Allebex.Properties.Settings.Default.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Проверяем файл лицензии
        /// </summary>
        public static bool checkKeyFile()
        {
            try
            {
                // The relative name is resolved against the process's current directory, not the
                // folder of the executable.
                string filePath = "lic.key";
                string licenseText;
                string hash;
                uint key;
                if (!File.Exists(filePath))
                {
                    Program.printLog("Отсутствует файл лицензии", (int)Program.defColors.WARNING);
                    return false;
                }
                else
                {
                    Program.printLog("Файл лицензии найден", (int)Program.defColors.WARNING);
                }

                // ComputeMD5Checksum returns 32 lowercase hex characters. The file must start with
                // exactly that text.
                hash = ComputeMD5Checksum("<LICENSE_KEY_SALT>"); // генерируем хеш-сумму
                licenseText = File.ReadAllText(filePath);// считывам последовательность байт из файла
                // The file must hold exactly 33 characters: the 32-character hash plus one digit.
                // A trailing newline or a BOM decoded as text makes the length 34 or more, and the
                // file is rejected without a log message.
                if (licenseText.Length != 33)
                {
                    return false;
                }
                // String == is an ordinal, case-sensitive comparison, so an uppercase hex hash in
                // the file does not match.
                if (licenseText.Substring(0, 32) == hash)
                {
                    Program.printLog("Хэш совпадает", (int)Program.defColors.WARNING);

                    // The 33rd character is the number of service runs this start uses, from 0 to
                    // 9. A non-digit throws a FormatException, which the outer catch logs before
                    // returning false.
                    key = UInt32.Parse(licenseText.Substring(32, 1));
                    // получаем количество сервисных запусков программа автоматически не раскодирует экран для диагностики и теста
                    try
                    {
                        // The counter must be strictly greater than the key. For example, counter
                        // 5 and key 2 leave 3 and return true, while counter 2 and key 2 leave the
                        // counter at 2 and return false.
                        if (Properties.Settings.Default.ADMIN_COUNTER > key)
                        {
                            Properties.Settings.Default.ADMIN_COUNTER = (uint)(Properties.Settings.Default.ADMIN_COUNTER - key);
                            Properties.Settings.Default.Save();
                            // With key 0 nothing is subtracted. Service mode is then granted on
                            // every start as long as ADMIN_COUNTER is above zero.
                            if (key == 0)
                            {
                                Program.printLog("Программа работает в сервисном режиме", (int)Program.defColors.GOOD);
                            }
                            else
                            {
                                Program.printLog("Программа работает в сервисном режиме. (Осталось " + Properties.Settings.Default.ADMIN_COUNTER.ToString() + ")", (int)Program.defColors.GOOD);
                            }
                            return true;
                        }
                        else
                        {
                            Program.printLog("Программа работает в обычном режиме. Сервисный режим недоступен", (int)Program.defColors.GOOD);
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or parsing the file ends up here and is reported as
                // "not licensed" rather than thrown.
                Program.printLog("Ошибка: " + ex.Message, (int)Program.defColors.FAILURE);
                return false;
            }
        }

        /// <summary>
        /// Генератор хеша. Здесь входная строка это ключ шифрования. На случай если надо будет его менять
        /// </summary>
        /// <param name="StringForMd5">Строка для получения хеша</param>
        /// <returns>Хеш в виде шестнадцатеричной строки</returns>
        public static string ComputeMD5Checksum(string StringForMd5)
        {
            // Characters outside ASCII are encoded as '?', so two inputs that differ only in such
            // characters give the same hash.
            byte[] bytes = Encoding.ASCII.GetBytes(StringForMd5);
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();

            byte[] byteArrayResult = provider.ComputeHash(bytes);
            string strResult = "";
            foreach (byte b in byteArrayResult)
            {
                // "x2" writes two lowercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                strResult += b.ToString("x2");
            }

            return strResult;
        }

        /// <summary>
        /// добавить сервисный запуск
        /// </summary>
        public static void AddServiceCounter()
        {
            Program.printLog("Добавлен 1 сервисный запуск", (int)Program.defColors.GOOD);
            // The counter is raised by one each call and saved right away. Each service start then
            // uses it up by the key value in checkKeyFile.
            Properties.Settings.Default.ADMIN_COUNTER = (uint)(Properties.Settings.Default.ADMIN_COUNTER + 1);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Производит сохранение данных в конфигурационном файле программы
        /// </summary>
        /// <param name="hComSettings">Структура настроек подключения</param>
        public static bool saveComSettings(structComSettings hComSettings)
        {
            try
            {
                Properties.Settings.Default.COM_NAME = hComSettings.sName;
                Properties.Settings.Default.COM_SPEED = hComSettings.iSpeed;
                Properties.Settings.Default.COM_PARITY = hComSettings.sParity;
                Properties.Settings.Default.COM_STOPBIT = hComSettings.sSbits;
                Properties.Settings.Default.COM_DATABIT = hComSettings.iDatabits;
                Properties.Settings.Default.COM_TIMEOUT = hComSettings.iTimeout_msec;
                Properties.Settings.Default.COM_ADDRESS = hComSettings.iAddress;
                // Same order as saveModbusId: the live Modbus address is updated before the
                // settings are saved, so a failed Save still leaves it changed.
                Program.MODBUS_ADDRESS = hComSettings.iAddress;
                Properties.Settings.Default.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static structComSettings loadComSettings()
        {
            // The constructor defaults are all overwritten below. They only matter if a settings
            // property read throws, and in that case the exception is rethrown anyway.
            structComSettings localstructComSettings = new structComSettings(1);
            try
            {
                localstructComSettings.sName = Properties.Settings.Default.COM_NAME;
                localstructComSettings.iSpeed = Properties.Settings.Default.COM_SPEED;
                localstructComSettings.sParity = Properties.Settings.Default.COM_PARITY;
                localstructComSettings.sSbits = Properties.Settings.Default.COM_STOPBIT;
                localstructComSettings.iDatabits = Properties.Settings.Default.COM_DATABIT;
                localstructComSettings.iTimeout_msec = (ushort)Properties.Settings.Default.COM_TIMEOUT;
                localstructComSettings.iAddress = Properties.Settings.Default.COM_ADDRESS;
                // Loading also sets the live Modbus address as a side effect, not just the
                // returned struct.
                Program.MODBUS_ADDRESS = localstructComSettings.iAddress;
                return localstructComSettings;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Генерация соединения с компонентом
        /// </summary>
        /// <param name="hComSettings">Параметры COM порта</param>
        /// <returns>true если соединение создано</returns>
        public static bool createConnection(structComSettings hComSettings)
        {
            // "1", "1.5" and "2" are the only accepted strings. Anything else maps to
            // StopBits.None, which SerialPort rejects with an ArgumentOutOfRangeException. That
            // exception is caught below, so the method returns false.
            StopBits stopBits = StopBits.None;
            switch (hComSettings.sSbits)
            {
                case "1":
                    stopBits = StopBits.One;
                    break;
                case "1.5":
                    stopBits = StopBits.OnePointFive;
                    break;
                case "2":
                    stopBits = StopBits.Two;
                    break;
                default:
                    stopBits = StopBits.None;
                    break;
            }

            try
            {
                // The port is only configured here, not opened. Enum.Parse is case-sensitive and
                // accepts only a Parity member name such as "None", "Odd" or "Even". On any
                // exception the object initializer never finishes, so Program.hConnection keeps
                // its previous value.
                Program.hConnection = new Connection
                {
                    Port = new SerialPort
                    {
                        PortName = hComSettings.sName,       //Передаем выбранный порт
                        BaudRate = (int)hComSettings.iSpeed,         //Скорость порта 
                        DataBits = hComSettings.iDatabits,            //Количество бит данных
                        ReadTimeout = hComSettings.iTimeout_msec,
                        WriteTimeout = hComSettings.iTimeout_msec,
                        Parity = (Parity)Enum.Parse(typeof(Parity), hComSettings.sParity),
                        StopBits = stopBits
                    }
                };

            }
            catch (Exception ex)
            {
                Program.printLog("Ошибка создания соединения: " + ex.Message, (int)Program.defColors.FAILURE);
                return false;
            }
            return true;
        }
    }
}
