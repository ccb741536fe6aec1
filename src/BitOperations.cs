using System;

namespace Allebex
{
    /// <summary>
    /// Битовые и байтовые операции над регистрами
    /// </summary>
    public static class BitOperations
    {
        /// <summary>
        /// Значение бита (0 или 1)
        /// </summary>
        public static int getBit(uint value, int bit)
        {
            return (int)((value >> bit) & 1u);
        }

        /// <summary>
        /// Установка бита в состояние state (0 или 1). Возвращает новое значение
        /// </summary>
        public static uint setBit(uint value, int bit, int state)
        {
            if (state == 0)
            {
                return value & ~(1u << bit);
            }
            return value | (1u << bit);
        }

        /// <summary>
        /// Перестановка байтов слова
        /// </summary>
        public static ushort SwapUInt16(ushort value)
        {
            return (ushort)((value << 8) | (value >> 8));
        }

        /// <summary>
        /// Слово в два байта: [0] младший, [1] старший (как BitConverter)
        /// </summary>
        public static byte[] ShortToBytes(ushort value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Два байта в слово: low младший, high старший
        /// </summary>
        public static ushort BytesToShort(byte low, byte high)
        {
            return (ushort)(low | (high << 8));
        }
    }
}
