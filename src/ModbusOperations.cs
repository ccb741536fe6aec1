/*
 * Reads and writes a gas detector's Modbus holding and input registers through the shared
 * Program.hConnection port. Read blocks are copied field by field into Utils.structDgsConfig,
 * structSensorUsage and structMipexUsage passed by ref, and configuration values, correction
 * tables and command codes are written back. Every public method closes the port in its finally
 * block, opening it either itself or through writeCodeToDevice. Every transfer goes through the
 * one static aReadedRegs buffer. Command sequences use holding register 12 as a command register:
 * a code such as DEF_CODE_MODE_UNLOCK or CODE_CALIB_SAVE is written, the code sleeps, then 0
 * clears it. When Program.MODBUS_ADDRESS equals BROADCAST_ADDRESS many transfer errors are
 * swallowed, and several read failures set bits in Program.DEVICE_DISABLE_FEATURES instead of
 * throwing.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace Allebex
{
    /// <summary>
    /// Has no locking. Every method works through the same static aReadedRegs array and the same
    /// Program.hConnection port, and register numbers are passed as plain integers.
    /// </summary>
    public static class ModbusOperations
    {
        //Массив регистров прочитанных данных
        static private ushort[] aReadedRegs;

        /// <summary>
        /// Modbus address 0. The catch blocks compare Program.MODBUS_ADDRESS with it: at address 0
        /// most transfer errors are swallowed and the sequence goes on, and at any other address
        /// the same errors are rethrown to the caller.
        /// </summary>
        public const byte BROADCAST_ADDRESS = 0;

        //Вычитывает группу регистров(Конфигурация) с данными конфигурации и калибровки
        public static void readConfigValues(ref Utils.structDgsConfig sCurrentValues)
        {
            // Reads holding registers 0 to 47 in one request and maps each index to a struct field
            // in order. It then reads 113 to 116 for two 32-bit values. The caller's struct is
            // filled in place through ref, so fields assigned before a failure stay changed.
            try
            {
                // OpenPort comes before any transfer; the finally below closes the port on every
                // path, including the rethrow.
                Program.hConnection.OpenPort();
                try
                {
                    // Requests 48 registers starting at 0, so aReadedRegs[n] below is holding
                    // register n. At a non-zero address a failure leaves through the rethrow
                    // before any field is assigned.
                    aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 0, 48);
                }
                catch (Exception ex)
                {
                    // At the broadcast address the failure is swallowed and the field mapping
                    // below still runs.
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                //Регистры конфигурации
                sCurrentValues.Config_ID = aReadedRegs[0];
                sCurrentValues.Config_RS_AddressAndSpeed = aReadedRegs[1];
                sCurrentValues.Config_HART_Address = aReadedRegs[2];
                sCurrentValues.Config_State = aReadedRegs[3];
                sCurrentValues.Config_Settings = aReadedRegs[4];
                sCurrentValues.Config_ValueLow = aReadedRegs[5];
                sCurrentValues.Config_ValueHigh = aReadedRegs[6];
                sCurrentValues.Config_Limit1 = aReadedRegs[7];
                sCurrentValues.Config_Limit2 = aReadedRegs[8];
                sCurrentValues.Config_Histerezis = aReadedRegs[9];
                sCurrentValues.Config_TimeLimit = aReadedRegs[10];
                sCurrentValues.Config_TimeReset = aReadedRegs[11];
                //Регистры калибровки
                sCurrentValues.Config_Calib_Mode = aReadedRegs[12];
                sCurrentValues.Config_Calib_Conc = aReadedRegs[13];
                sCurrentValues.Config_Calib_MagnetConc = aReadedRegs[14];
                sCurrentValues.Config_Iout_Init = aReadedRegs[15];
                sCurrentValues.Config_Iout_Service = aReadedRegs[16];
                sCurrentValues.Config_Iout_Measure = aReadedRegs[17];
                sCurrentValues.Config_DeadZone = aReadedRegs[18];
                sCurrentValues.Config_KoeffScale = aReadedRegs[19];
                sCurrentValues.Config_Serial_Hi = aReadedRegs[20];
                sCurrentValues.Config_Serial_Lo = aReadedRegs[21];
                sCurrentValues.Hold_calib_conc = aReadedRegs[22];
                //Регистры 24
                sCurrentValues.Hold_PID_time_mes = (ushort)(aReadedRegs[23] & 0x00ff);
                // Register 23 packs two bytes. The low byte went to Hold_PID_time_mes above, and
                // the high byte, shifted down by 8, goes here: 0x0A05 gives 5 and 10.
                sCurrentValues.Hold_PID_interval = (ushort)((aReadedRegs[23] & 0xff00) >> 8);
                sCurrentValues.Config_KoeffScale_Sensor = aReadedRegs[24];
                //Регистры 26
                sCurrentValues.Config_ADC_Lo = aReadedRegs[25];
                sCurrentValues.Config_ADC_Hi = aReadedRegs[26];
                sCurrentValues.Config_SensorType = aReadedRegs[27];
                sCurrentValues.Config_Ky_Rn = aReadedRegs[28];
                sCurrentValues.Config_Bias = aReadedRegs[29];
                sCurrentValues.Config_Source_IntZ = aReadedRegs[30];
                sCurrentValues.Config_Mode_FET = aReadedRegs[31];

                // Registers 32 to 39 fill the eight Config_GasName slots and 40 to 47 the eight
                // Config_About slots. Both arrays must already exist in the struct with at least
                // eight elements, or the assignment throws.
                sCurrentValues.Config_GasName[0] = aReadedRegs[32];
                sCurrentValues.Config_GasName[1] = aReadedRegs[33];
                sCurrentValues.Config_GasName[2] = aReadedRegs[34];
                sCurrentValues.Config_GasName[3] = aReadedRegs[35];
                sCurrentValues.Config_GasName[4] = aReadedRegs[36];
                sCurrentValues.Config_GasName[5] = aReadedRegs[37];
                sCurrentValues.Config_GasName[6] = aReadedRegs[38];
                sCurrentValues.Config_GasName[7] = aReadedRegs[39];
                sCurrentValues.Config_About[0] = aReadedRegs[40];
                sCurrentValues.Config_About[1] = aReadedRegs[41];
                sCurrentValues.Config_About[2] = aReadedRegs[42];
                sCurrentValues.Config_About[3] = aReadedRegs[43];
                sCurrentValues.Config_About[4] = aReadedRegs[44];
                sCurrentValues.Config_About[5] = aReadedRegs[45];
                sCurrentValues.Config_About[6] = aReadedRegs[46];
                sCurrentValues.Config_About[7] = aReadedRegs[47];
                try
                {
                    // This second request rebinds aReadedRegs to the four registers 113 to 116,
                    // after every field of the 48-register block has been copied out.
                    aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 113, 4);
                    // Each 32-bit value is low word first: the higher-index register is shifted
                    // into the upper 16 bits. With aReadedRegs[0] = 2 and aReadedRegs[1] = 1 the
                    // result is 65536 + 2 = 65538.
                    sCurrentValues.Config_Point20mA = (aReadedRegs[1] << 16) + aReadedRegs[0];
                    sCurrentValues.Config_RangeMeasure = (aReadedRegs[3] << 16) + aReadedRegs[2];
                }
                catch (Exception)
                {
                    // If registers 113 to 116 cannot be read, the DISABLE_20mA and DISABLE_HiRange bits are set instead
                    // of throwing, at every address. The configuration read above still counts as
                    // successful.
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_20mA, 1);
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_HiRange, 1);
                }
                // ClosePort also runs in finally, so on success it is called twice.
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace, and the finally still closes the
                // port.
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Вычитывает группу регистров(Входные данные)
        public static void readInputValues(ref Utils.structDgsConfig sCurrentValues, ref Utils.structSensorUsage sCurrentSensor, ref Utils.structMipexUsage sCurrentMipex)
        {
            // Reads the 74 input registers 256 to 329 in one request and copies them into three
            // structs: device fields, sensor fields from register 288, and MIPEX fields from 304.
            // Three smaller reads follow for the unit mode, the mg concentration and Diskret.
            try
            {
                Program.hConnection.OpenPort();
                try
                {
                    // Index n of aReadedRegs is input register 256 + n, as the trailing register
                    // numbers below show: index 25 is 281, index 73 is 329.
                    aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 256, 74);
                }
                catch (Exception ex)
                {
                    // Only the broadcast address gets past a failed main read; any other address
                    // rethrows before a field is touched.
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                // The port is closed before the copying and opened again later for the extra
                // reads.
                Program.hConnection.ClosePort();//закрытие порта
                //Входные регистры
                sCurrentValues.Input_DeviceID = aReadedRegs[0];                     //256
                sCurrentValues.Input_Serial_Hi = aReadedRegs[1];                    //257
                sCurrentValues.Input_Serial_Lo = aReadedRegs[2];                    //258
                sCurrentValues.Input_Version_Software = aReadedRegs[3];             //259
                sCurrentValues.Input_Version_Build = aReadedRegs[4];                //260
                sCurrentValues.Input_I_out = aReadedRegs[5];                        //261
                sCurrentValues.Input_State_Lo = aReadedRegs[6];                     //262
                sCurrentValues.Input_State_Hi = aReadedRegs[7];                     //263
                sCurrentValues.Input_Temp = aReadedRegs[8];                         //264
                sCurrentValues.Input_Sensor_Temp = aReadedRegs[9];                  //265
                sCurrentValues.Input_Sensor_Type = aReadedRegs[10];                 //266
                sCurrentValues.Input_Sensor_Conc = aReadedRegs[11];                 //267
                sCurrentValues.Input_Sensor_State = aReadedRegs[12];                //268
                sCurrentValues.Input_Sensor_Version_Software = aReadedRegs[13];     //269
                sCurrentValues.Input_Sensor_Version_Build = aReadedRegs[14];        //270
                sCurrentValues.Input_Sensor_LevelConnect = aReadedRegs[15];         //271
                sCurrentValues.Input_U_24V = aReadedRegs[16];                       //272
                sCurrentValues.Input_U_3V = aReadedRegs[17];                        //273
                sCurrentValues.Input_U_5V = aReadedRegs[18];                        //274
                sCurrentValues.Input_U_heat = aReadedRegs[19];                      //275
                sCurrentValues.Input_I_out_A = aReadedRegs[20];                     //276 Ток БУАС (регистр float)
                sCurrentValues.Input_U_out_V = aReadedRegs[21];                     //277 Напряжение БУАС (регистр float)
                sCurrentValues.Input_DAC_Status = aReadedRegs[25];                  //281 ЦАП
                sCurrentValues.Input_Iout_4mA_Value = aReadedRegs[26];              //282
                sCurrentValues.Input_Iout_4mA_DAC = aReadedRegs[27];                //283
                sCurrentValues.Input_Iout_4mA_ADC = aReadedRegs[28];                //284
                sCurrentValues.Input_Iout_20mA_Value = aReadedRegs[29];             //285
                sCurrentValues.Input_Iout_20mA_DAC = aReadedRegs[30];               //286
                sCurrentValues.Input_Iout_20mA_ADC = aReadedRegs[31];               //287
                //Входные регистры датчика
                sCurrentSensor.Value = aReadedRegs[32];                             //288
                sCurrentSensor.State = aReadedRegs[33];                             //289
                sCurrentSensor.Temp = aReadedRegs[34];                              //290
                sCurrentSensor.U_3V = aReadedRegs[35];                              //291
                sCurrentSensor.U_5V = aReadedRegs[36];                              //292
                sCurrentSensor.U_Sens = aReadedRegs[37];                            //293
                sCurrentSensor.U_Bridge1 = aReadedRegs[38];                         //294
                sCurrentSensor.U_Bridge2 = aReadedRegs[39];                         //295
                sCurrentSensor.U_Pellistor = aReadedRegs[40];                       //296
                sCurrentSensor.U_Heat = aReadedRegs[41];                            //297
                sCurrentSensor.ADC_Lo = aReadedRegs[42];                            //298
                sCurrentSensor.ADC_Hi = aReadedRegs[43];                            //299
                sCurrentSensor.Work_Time1 = aReadedRegs[44];                        //300
                sCurrentSensor.Work_Time2 = aReadedRegs[45];                        //301
                sCurrentSensor.Work_Conc1 = aReadedRegs[46];                        //302
                sCurrentSensor.Work_Conc2 = aReadedRegs[47];                        //303
                //Входные регистры датчика (только для MIPEX)
                sCurrentMipex.Termo = aReadedRegs[48];      //304 ОЗУ
                // Indexes 48 to 73 fill sCurrentMipex. Its Serial, Type and Ver_SW arrays must
                // hold at least 4, 3 and 6 elements for these assignments.
                sCurrentMipex.St = aReadedRegs[49];
                sCurrentMipex.Us = aReadedRegs[50];
                sCurrentMipex.Uref = aReadedRegs[51];
                sCurrentMipex.S = aReadedRegs[52];
                sCurrentMipex.Stz = aReadedRegs[53];
                sCurrentMipex.Stzkt = aReadedRegs[54];      //310 ОЗУ
                sCurrentMipex.Conc1 = aReadedRegs[55];      //311 Unsigned integer (resolution 0.01%)
                sCurrentMipex.Conc = aReadedRegs[56];       //312 Неотбалансированное
                sCurrentMipex.Status = aReadedRegs[57];     //313
                sCurrentMipex.Serial[0] = aReadedRegs[58];  //314 Серийный номер
                sCurrentMipex.Serial[1] = aReadedRegs[59];  //315 Фиксированные
                sCurrentMipex.Serial[2] = aReadedRegs[60];  //316 При запросе
                sCurrentMipex.Serial[3] = aReadedRegs[61];  //317
                sCurrentMipex.Character = aReadedRegs[62];  //318
                sCurrentMipex.Type[0] = aReadedRegs[63];    //319 Тип
                sCurrentMipex.Type[1] = aReadedRegs[64];    //320 Фиксированные
                sCurrentMipex.Type[2] = aReadedRegs[65];    //321 При запросе
                sCurrentMipex.Ver_SW[0] = aReadedRegs[66];  //322 Версия программного обеспечения
                sCurrentMipex.Ver_SW[1] = aReadedRegs[67];  //323 Фиксированные
                sCurrentMipex.Ver_SW[2] = aReadedRegs[68];  //324 При запросе
                sCurrentMipex.Ver_SW[3] = aReadedRegs[69];  //325
                sCurrentMipex.Ver_SW[4] = aReadedRegs[70];  //326
                sCurrentMipex.Ver_SW[5] = aReadedRegs[71];  //327
                sCurrentMipex.Serial_Hi = aReadedRegs[72];  //328 DFS
                sCurrentMipex.Serial_Lo = aReadedRegs[73];  //329 Серийный номер

                try
                {
                    // Reopens the port closed after the main block. A failure here or in any of
                    // the three reads goes to the catch below and never reaches the caller.
                    Program.hConnection.OpenPort();

                    // Holding register 117 holds Config_Unit_Mode; writeHoldValues writes the same
                    // register for versions from 1.0572 up to below 4.
                    aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 117, 1);
                    sCurrentValues.Config_Unit_Mode = aReadedRegs[0];

                    aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 352, 3);

                    // Index 0 (register 352) becomes Input_Conc_mg_Lo and index 2 (register 354)
                    // becomes Input_Conc_mg_Hi.
                    sCurrentValues.Input_Conc_mg_Lo = aReadedRegs[0];
                    sCurrentValues.Input_Conc_mg_Hi = aReadedRegs[2];
                                                                                 
                    // Input register 351 is read on its own, after 352 to 354, and stored as
                    // sCurrentSensor.Diskret.
                    aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 351, 1);
                    sCurrentSensor.Diskret = aReadedRegs[0];

                    Program.hConnection.ClosePort();//закрытие порта
                }
                catch (Exception ex)
                {
                    // A failure in any of these three extra reads sets the DISABLE_Conc_mg bit and is never
                    // rethrown. Values already assigned before the failing read are kept.
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Conc_mg, 1);
                }
                finally
                {
                    // This inner finally closes the port whether the extra reads succeed or fail;
                    // the outer finally closes it once more.
                    Program.hConnection.ClosePort();//закрытие порта
                }
            }
            catch (Exception ex)
            {
                // Only errors from the main read or from the field copying reach here, since the
                // extra reads handle their own.
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Вычитывает группу регистров Таблица корректировки ОНУ таблца "TEMP"
        public static void readCorrectTable_Z(ref Utils.structDgsConfig sCurrentValues)
        {
            // Reads 16 holding registers from 48 into CorrectTable_TempZero; writeCorrectTable_Z
            // writes the same range.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 48, 16);
                // The struct field takes a reference to the array returned by the read.
                sCurrentValues.CorrectTable_TempZero = aReadedRegs;
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                // At a non-broadcast address, a failed read sets the DISABLE_Tables bit instead of
                // throwing. The previous table stays in the struct.
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables, 1);
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Вычитывает группу регистров Таблица корректировки ОНУ таблца "CONC"
        public static void readCorrectTable_C(ref Utils.structDgsConfig sCurrentValues)
        {
            // Same pattern as the zero table, for the 16 holding registers 64 to 79 into
            // CorrectTable_TempConc. Errors are swallowed at every address, and at a non-broadcast
            // address they set DISABLE_Tables.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 64, 16);
                sCurrentValues.CorrectTable_TempConc = aReadedRegs;
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables, 1);
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Вычитывает группу регистров Таблица корректировки ОНУ таблца "Linear"
        public static void readCorrectTable_L(ref Utils.structDgsConfig sCurrentValues)
        {
            // Reads the 32-register linear table at 80 to 111. The three tables together cover
            // holding registers 48 to 111: 48 to 63, 64 to 79 and 80 to 111.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                aReadedRegs = Modbus.ReadRegistersHOLD(Program.hConnection.Port, Program.MODBUS_ADDRESS, 80, 32);
                sCurrentValues.CorrectTable_Linear = aReadedRegs;
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables, 1);
               
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Запись таблица ТЕМПЕРАТУРЫ
        public static void writeCorrectTable_Z(ushort[] arr_table)
        {
            // Writes a 16-entry zero table to holding registers 48 to 63 and commits it with
            // CODE_CALIB_tTAB_Z_SAVE in register 12. At the broadcast address every step is
            // attempted even if an earlier one failed.
            try
            {
                // The length check runs before the port is opened, so a table of the wrong size
                // throws without any bus traffic. A null arr_table also throws, from the Length
                // access.
                if (arr_table.Length != 16)
                    throw new Exception("Длина таблицы коррекции нуля не совпадает (" + arr_table.Length.ToString() + ")");
                Program.hConnection.OpenPort();//открытие порта
                try
                {
                    // The table write is framed in register 12: DEF_CODE_MODE_UNLOCK, a 100 ms wait, the
                    // block write, a table-specific code, a 400 ms wait, then 0 to clear the
                    // command. writeThreshold also starts with DEF_CODE_MODE_UNLOCK.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.DEF_CODE_MODE_UNLOCK);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                // Waits 100 ms after the unlock code before the block write.
                Thread.Sleep(100);
                try
                {
                    Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 48, arr_table);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                try
                {
                    // The save code follows the complete table write within the same open port
                    // session.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.CODE_CALIB_tTAB_Z_SAVE);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                // Waits 400 ms after the save code before register 12 is cleared.
                Thread.Sleep(400);
                try
                {
                    // Writing 0 to register 12 ends the sequence, as the calibration sequences in
                    // this class also do.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                // The finally closes the port once more, also after a rethrow.
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Запись таблица КОНЦЕНТРАЦИИ
        public static void writeCorrectTable_C(ushort[] arr_table)
        {
            // Same sequence as the zero table, but the 16 values go to registers 64 to 79 and the
            // commit code is CODE_CALIB_tTAB_C_SAVE.
            try
            {
                // Length must be exactly 16, the size readCorrectTable_C reads back.
                if (arr_table.Length != 16)
                    throw new Exception("Длина таблицы корректировки концентрации не совпадает (" + arr_table.Length.ToString() + ")");
                Program.hConnection.OpenPort();//открытие порта
                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.DEF_CODE_MODE_UNLOCK);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Thread.Sleep(100);
                try
                {
                    Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 64, arr_table);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                try
                {
                    // Table-specific commit code for the concentration table, written after the
                    // block write and before the 400 ms wait.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.CODE_CALIB_tTAB_C_SAVE);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Thread.Sleep(400);
                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

//Запись таблица N-точек
        public static void writeCorrectTable_L(ushort[] arr_table)
        {
            // Same sequence for the 32-entry linear table at registers 80 to 111, committed with
            // CODE_LINEAR_ADD instead of a SAVE code.
            try
            {
                // Requires exactly 32 entries, the size readCorrectTable_L reads.
                if (arr_table.Length != 32)
                    throw new Exception("Длина таблицы корректировки концентрации не совпадает (" + arr_table.Length.ToString() + ")");
                Program.hConnection.OpenPort();//открытие порта
                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.DEF_CODE_MODE_UNLOCK);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Thread.Sleep(100);
                try
                {
                    Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 80, arr_table);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                try
                {
                    // CODE_LINEAR_ADD takes the place of the SAVE codes the other two table writes
                    // use.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.CODE_LINEAR_ADD);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Thread.Sleep(400);
                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        public static void readMipexValues(ref Utils.structMipexUsage sCurrentValues)
        {
            // Reads 32 input registers starting at 26 into aReadedRegs. Any failure is rethrown at
            // every address, the broadcast address included.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 26, 32);
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Вычитывает информацию об аппаратной ревизии С ЦЕЛЬЮ ИЗМЕНЕНИЯ МАСКИ СДВОЙКИ
        public static void readHWInfo(ref ushort[] value)
        {     // value[0]: HWG - группа аппаратного обеспечения  (модификация двойки)
              // value[1]: HWV - аппаратная версия прибора 
              // value[2]: версия встроенного ПО
            try
            {
                // value must be a caller-supplied array with at least three elements; its elements
                // are written in place.
                Program.hConnection.OpenPort();//открытие порта

                // Input registers 366 and 367 go to value[0] and value[1].
                aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 366, 2);
                value[0] = aReadedRegs[0];
                value[1] = aReadedRegs[1];

                // Input register 256, the first register of the block readInputValues reads, fills
                // value[2].
                aReadedRegs = Modbus.ReadRegistersINPUT(Program.hConnection.Port, Program.MODBUS_ADDRESS, 256, 1);
                value[2] = aReadedRegs[0];
                
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                // As with the table reads, errors never propagate from here. At a non-broadcast
                // address they set the DISABLE_Tables bit.
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    Program.DEVICE_DISABLE_FEATURES = BitOperations.setBit(Program.DEVICE_DISABLE_FEATURES, (int)Utils.eDisablesFields.DISABLE_Tables, 1);
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        /// <summary>
        /// Writes one value to one holding register in its own open-and-close cycle. Address is the
        /// register number and, as a byte, can reach only registers 0 to 255; the device address
        /// comes from Program.MODBUS_ADDRESS. Called from a method that already opened the port, it
        /// leaves the port closed on return.
        /// </summary>
        public static void writeCodeToDevice(byte Address, ushort codeMode)
        {
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, Address, codeMode);
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        /// <summary>
        /// Like writeCodeToDevice, but the register number is a ushort and Delays is passed on to
        /// Modbus.WriteRegisterWithDelay.
        /// </summary>
        public static void writeCodeToDeviceWithDelays(ushort Address, ushort codeMode, int Delays)
        {
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                Modbus.WriteRegisterWithDelay(Program.hConnection.Port, Program.MODBUS_ADDRESS, Address, codeMode, Delays);
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Запись отмеченных в таблице широковещательной записи параметров (строки FormBroadcast.writeConfig_B)
        public static void writeSelectedRegisters(Utils.structDgsConfig sCurrentValues, DataGridView dataGridView)
        {
            // A row counts as selected only when column 2 holds a non-null value that unboxes to
            // true. A value of another type throws InvalidCastException.
            bool IsChecked(int rowIndex)
            {
                // Пустая ячейка - не отмечена
                return dataGridView.Rows[rowIndex].Cells[2].Value != null && (bool)dataGridView.Rows[rowIndex].Cells[2].Value;
            }

            // Строки таблицы (две строки - оба поля одного регистра), регистр и значение
            int[,] aRows = { { 4, 4, 7 }, { 5, 5, 8 }, { 6, 7, 9 }, { 8, 9, 10 }, { 13, 13, 11 }, { 11, 11, 13 },
                             { 12, 12, 14 }, { 14, 14, 15 }, { 15, 15, 16 }, { 10, 10, 18 }, { 16, 16, 19 } };
            // aValues[i] pairs with aRows[i], where each row of aRows gives two grid row indexes
            // that must both be checked, then the register to write. Config_Limit1 goes to
            // register 7 when row 4 is checked; Config_Histerezis goes to register 9 only if rows
            // 6 and 7 are both checked. The register numbers match the indexes readConfigValues
            // reads these fields from, and both arrays must keep the same length and order.
            ushort[] aValues = { sCurrentValues.Config_Limit1, sCurrentValues.Config_Limit2, sCurrentValues.Config_Histerezis,
                                 sCurrentValues.Config_TimeLimit, sCurrentValues.Config_TimeReset, sCurrentValues.Config_Calib_Conc,
                                 sCurrentValues.Config_Calib_MagnetConc, sCurrentValues.Config_Iout_Init, sCurrentValues.Config_Iout_Service,
                                 sCurrentValues.Config_DeadZone, sCurrentValues.Config_KoeffScale };
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                // The loop runs over aValues, so aRows needs at least as many entries as aValues.
                for (int i = 0; i < aValues.Length; i++)
                {
                    // A register is written only when both of its rows are checked; otherwise it
                    // is skipped without a bus request.
                    if (!IsChecked(aRows[i, 0]) || !IsChecked(aRows[i, 1]))
                        continue;
                    try
                    {
                        Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, (ushort)aRows[i, 2], aValues[i]);
                    }
                    catch (Exception ex)
                    {
                        // At the broadcast address a failed write is skipped and the loop goes on
                        // to the next register.
                        if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                            throw;
                    }
                }
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Запись изменений в регистры конфигурации . Скорость и адреса
        public static void writeConnectValues(Utils.structDgsConfig sCurrentValues)
        {
            // Writes Config_RS_AddressAndSpeed and Config_HART_Address to holding registers 1 and
            // 2 in one request, then stores the new Modbus id.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                aReadedRegs = new ushort[2];
                aReadedRegs[0] = sCurrentValues.Config_RS_AddressAndSpeed;
                aReadedRegs[1] = sCurrentValues.Config_HART_Address;
                // The request goes to the current Program.MODBUS_ADDRESS. saveModbusId, which
                // receives byte 0 of BitOperations.ShortToBytes of register 1, runs only after
                // this write returns, so a failed write leaves the saved id unchanged at every
                // address.
                Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 1, aReadedRegs);
                Program.hConnection.ClosePort();//закрытие порта
                //Запись изменений в переменную Modbus адреса и сохранение изменений в файле
                Utils.saveModbusId(BitOperations.ShortToBytes(sCurrentValues.Config_RS_AddressAndSpeed)[0]);
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Запись изменений в регистры конфигурации Серийный НОМЕР
        public static void writeSerialValues(Utils.structDgsConfig sCurrentValues)
        {
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                try
                {
                    aReadedRegs = new ushort[2];
                    aReadedRegs[0] = sCurrentValues.Config_Serial_Hi;
                    aReadedRegs[1] = sCurrentValues.Config_Serial_Lo;
                    // Config_Serial_Hi goes to register 20 and Config_Serial_Lo to register 21,
                    // where readConfigValues reads them, followed by CODE_SET_SERIAL_NUMBER in register 12.
                    Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 20, aReadedRegs);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                try
                {
                    // writeCodeToDevice opens and closes the port itself and already swallows
                    // broadcast errors, so this catch only sees its rethrows from a non-broadcast
                    // address.
                    writeCodeToDevice(12, (ushort)Utils.SecureCode.CODE_SET_SERIAL_NUMBER);           //запись серийного номера
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                Program.hConnection.ClosePort();//закрытие порта
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        /// <summary>
        /// Writes Config_ValueLow to register 5 and Config_ValueHigh to register 6 between an
        /// unlock code and CODE_CALIB_SAVE in register 12. It leaves CODE_CALIB_SAVE in register
        /// 12; WriteValueLowAndHigh writes the 0 afterwards.
        /// </summary>
        private static void writeThreshold(Utils.structDgsConfig sCurrentValues) {  
          try
            {

                // The unlock goes through writeCodeToDevice, which opens and closes the port, so
                // the port is opened again below for the two value writes.
                writeCodeToDevice (12 , (ushort)Utils.SecureCode.DEF_CODE_MODE_UNLOCK);
                // Waits 1000 ms after the unlock, longer than the 100 ms the table writes use.
                System.Threading.Thread.Sleep(1000);

                Program.hConnection.OpenPort();//открытие порта

                Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 5, sCurrentValues.Config_ValueLow);

                // Waits 200 ms between the low and the high value.
                System.Threading.Thread.Sleep(200);

                Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 6, sCurrentValues.Config_ValueHigh);
                
                Program.hConnection.ClosePort();//закрытие порта

                // CODE_CALIB_SAVE goes through writeCodeToDevice after the port has been closed;
                // 300 ms pass before returning.
                writeCodeToDevice(12, (ushort)Utils.SecureCode.CODE_CALIB_SAVE);

                System.Threading.Thread.Sleep(300);
            }
          catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }

        }
        //Запись изменений в регистры конфигурации - группа регистров. При версии ПО ниже 4 также пишем регистры 113-117
        public static void writeHoldValues(Utils.structDgsConfig sCurrentValues)
        {
            // Writes the 13 holding registers 7 to 19 in one request, and for versions below 4
            // also the 32-bit values at 113 to 116 and, from 1.0572, the unit mode at 117.
            try
            {
                // The version comes from Input_Version_Software and Input_Version_Build of the
                // global Program.hDgsConfig, not from sCurrentValues. Byte 1 of GetBytes is the
                // whole part, byte 0 is hundredths and the build is ten-thousandths. On a
                // little-endian machine, software 0x0105 with build 72 gives 1 + 5 * 0.01 + 72 *
                // 0.0001 = 1.0572.
                float fWareVersionFloat = (float)(System.BitConverter.GetBytes(Program.hDgsConfig.Input_Version_Software)[1] + System.BitConverter.GetBytes(Program.hDgsConfig.Input_Version_Software)[0] * 0.01 + Program.hDgsConfig.Input_Version_Build * 0.0001);

                Program.hConnection.OpenPort();//открытие порта

                // Thirteen values in register order for holding registers 7 to 19, the same
                // indexes readConfigValues reads Config_Limit1 through Config_KoeffScale from.
                aReadedRegs = new ushort[13];
                aReadedRegs[0] = sCurrentValues.Config_Limit1;
                aReadedRegs[1] = sCurrentValues.Config_Limit2;
                aReadedRegs[2] = sCurrentValues.Config_Histerezis;
                aReadedRegs[3] = sCurrentValues.Config_TimeLimit;
                aReadedRegs[4] = sCurrentValues.Config_TimeReset;
                aReadedRegs[5] = sCurrentValues.Config_Calib_Mode;
                aReadedRegs[6] = sCurrentValues.Config_Calib_Conc;
                aReadedRegs[7] = sCurrentValues.Config_Calib_MagnetConc;
                aReadedRegs[8] = sCurrentValues.Config_Iout_Init;
                aReadedRegs[9] = sCurrentValues.Config_Iout_Service;
                aReadedRegs[10] = sCurrentValues.Config_Iout_Measure;
                aReadedRegs[11] = sCurrentValues.Config_DeadZone;
                aReadedRegs[12] = sCurrentValues.Config_KoeffScale;

                try
                {
                    Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 7, aReadedRegs);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }

                // Below version 4.0 the two 32-bit values are also written to registers 113 to
                // 116, in the layout readConfigValues decodes.
                if (fWareVersionFloat < 4.0f ) 
                {
                  aReadedRegs = new ushort[4];
                  // Each value is split low word first: a Config_Point20mA of 65538 (0x00010002)
                  // puts 2 in register 113 and 1 in register 114.
                  aReadedRegs[0] = (ushort)((UInt32)sCurrentValues.Config_Point20mA & 0xffff);
                  aReadedRegs[1] = (ushort)(((UInt32)sCurrentValues.Config_Point20mA & 0xffff0000) >>16);
                  aReadedRegs[2] = (ushort)((UInt32)sCurrentValues.Config_RangeMeasure & 0xffff);
                  aReadedRegs[3] = (ushort)(((UInt32)sCurrentValues.Config_RangeMeasure & 0xffff0000) >> 16);

                  try
                  {
                      Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 113, aReadedRegs);
                  }
                  catch (Exception ex)
                  {
                      if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                          throw;
                  }
                }

                // Register 117 is written only from version 1.0572 up to below 4.0: software
                // 0x0105 with build 71 (1.0571) skips it, and build 80 (1.058) writes it.
                if (fWareVersionFloat >= 1.05720f && fWareVersionFloat < 4.0 ) // добавляем контроль единиц измерения в  этом регистре 1057-2
                {
                    aReadedRegs = new ushort[1];
                    aReadedRegs[0] = sCurrentValues.Config_Unit_Mode;
                    try
                    {
                        Modbus.WriteRegisters(Program.hConnection.Port, Program.MODBUS_ADDRESS, 117, aReadedRegs);
                    }
                    catch (Exception ex)
                    {
                        if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                            throw;
                    }
                    // The port is closed here only inside this branch; on every path the finally
                    // closes it as well.
                    Program.hConnection.ClosePort();//закрытие порта
                }
            }
            catch (Exception ex)
            {
                // Rethrows at every address; errors from the single writes were already filtered
                // by their own catches.
                throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Выполнить команду калибровки 0
        public static void executeCalibrateZero()
        {
            // Zero calibration: writes 0 to register 13, waits a second, writes CODE_CALIB_SAVE to
            // register 12, waits a second, then clears register 12.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                // сброс аналоговых установок в НОЛЬ
                try
                {
                    // Register 13 is where readConfigValues reads Config_Calib_Conc and where
                    // executeCalibrate loads the gas concentration; here it is set to 0.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 13, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }

                System.Threading.Thread.Sleep(1000);

                try
                {
                    // Both command writes after this point go through writeCodeToDevice, which
                    // opens and closes the port for each write.
                    writeCodeToDevice(12, (ushort)Utils.SecureCode.CODE_CALIB_SAVE);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
                System.Threading.Thread.Sleep(1000);
                try
                {
                    writeCodeToDevice(12, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
            }
            catch (Exception ex)
            {
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                Program.hConnection.ClosePort();//закрытие порта
            }
        }

        //Выполняет команду калибровки по концентрации
        public static void executeCalibrate(Utils.structDgsConfig sCurrentValues)
        {
            // Calibration with gas: loads Config_Calib_Conc into register 13, issues
            // CODE_CALIB_GAS_CONC, waits, saves with CODE_CALIB_SAVE and clears register 12. The
            // whole sequence runs on one open port session.
            try
            {
                Program.hConnection.OpenPort();//открытие порта
                //  настройка концентрации калибровочного газа и запуск команды калибровки
                try
                {
                    // Register 13 must hold the gas concentration before CODE_CALIB_GAS_CONC is written to
                    // register 12.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 13, sCurrentValues.Config_Calib_Conc);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }

                // Waits 300 ms between loading the concentration and issuing the command.
                System.Threading.Thread.Sleep(300);

                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.CODE_CALIB_GAS_CONC);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }

                // неприятная особенность прибора, после записи регистров изменения происходят не с задержкой, а по факту ОПРОСА регистра, поэтому выдержим паузу в 1 секунду
                System.Threading.Thread.Sleep(1000);
                // Byte 1 of Input_Sensor_Type from the global Program.hDgsConfig is compared with
                // eSensorType.Фид; on a little-endian machine that is the high byte. With
                // Hold_PID_time_mes of 5 the extra wait is 20000 + 5000 = 25000 ms, on top of the
                // 1 s above.
                if (BitConverter.GetBytes(Program.hDgsConfig.Input_Sensor_Type)[1] == (int)Utils.eSensorType.Фид)
                {
                    // для этого типа датчика задержка составляет 20 сек + Hold_PID_time_mes
                    System.Threading.Thread.Sleep(20000 + Program.hDgsConfig.Hold_PID_time_mes * 1000);
                }

                try
                {
                    // CODE_CALIB_SAVE in register 12 is also written after the zero calibration and by
                    // writeThreshold.
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, (ushort)Utils.SecureCode.CODE_CALIB_SAVE);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }

                // Waits 3 s after CODE_CALIB_SAVE before register 12 is cleared, longer than the 1
                // s after the zero calibration.
                System.Threading.Thread.Sleep(3000);
                try
                {
                    Modbus.WriteRegister(Program.hConnection.Port, Program.MODBUS_ADDRESS, 12, 0);
                }
                catch (Exception ex)
                {
                    if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                        throw;
                }
            }
            catch (Exception ex)
            {
                // At the broadcast address errors stop here, and the finally still closes the
                // port.
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;
            }
            finally
            {
                // закрытие порта
                Program.hConnection.ClosePort(); 
            }
        }

        //Запись нижнего и верхнего значений диапазона (регистры 5 и 6)
        public static void WriteValueLowAndHigh(Utils.structDgsConfig sCurrentValues)
        {
            try
            {
                // Without FLAG_ZENTARIA_USER, nothing is written and no error is raised.
                if (Program.fWindow_Main.FLAG_ZENTARIA_USER)
                {
                    // переводим в режим КОНСОЛИ 
                    if (((Program.hDgsConfig.Config_State & 128) >> 7 != 1))
                    {
                        // Bit 7 of Config_State in Program.hDgsConfig (value 128) is tested, and
                        // only when it is clear is 128 written to register 3 first. For
                        // Config_State 0x0085 the bit is set and this write is skipped.
                        writeCodeToDevice(3, 128);  
                        System.Threading.Thread.Sleep(300);

                    }

                    //  запись порогов

                    writeThreshold(sCurrentValues);

                    // After the thresholds 300 ms pass, then register 12 is cleared of the
                    // CODE_CALIB_SAVE that writeThreshold left, then register 3 goes to 0 and back
                    // to 128, each step followed by 300 ms.
                    System.Threading.Thread.Sleep(300);

                    //сброс команды
                    writeCodeToDevice(12, 0);
                    System.Threading.Thread.Sleep(300);

                    //выходим из режима консоли
                    writeCodeToDevice(3, 0);
                    System.Threading.Thread.Sleep(300);


                    //возврат в режим консоли
                    writeCodeToDevice(3, 128);
                    System.Threading.Thread.Sleep(300);
                }
            }
            catch (Exception ex)
            {
                // Each writeCodeToDevice already swallows its own errors at the broadcast address;
                // this catch also covers writeThreshold.
                if (Program.MODBUS_ADDRESS != BROADCAST_ADDRESS)
                    throw;       
            }
            finally 
            {
                // Closes the port again after the sequence, whether it completed, threw, or was
                // skipped.
                Program.hConnection.ClosePort();//закрытие порта
            }
        }               
    }
}
