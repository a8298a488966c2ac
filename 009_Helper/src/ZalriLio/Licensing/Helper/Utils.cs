/*
 * Computes a 16-bit CRC over a string, feeding the low eight bits of each character most
 * significant bit first. The register starts at 0, so an empty string yields 0.
 */
namespace ZalriLio.Licensing.Helper
{
    using System;
    
    public class Utils
    {
        private uint ComputeCrc16(string text)
        {
            int crc = 0;
            int bit;
            
            int index = 0;
            if (0 < text.Length)
            {
                do
                {
                   bool feedback;
                   
                   int character = (char)text[index];
                   // '\a' is 7, so only bits 7 down to 0 are read and a character's high byte is
                   // ignored.
                   bit = '\a';
                   do
                   {
                       int bitValue;
                       
                       if ((1 << bit & character) == 0)
                           bitValue = 0;
                       else
                           bitValue = 1;
                       // Feedback is the input bit XOR the register's top bit (32768). For 'A'
                       // (0x41), bit 6 is the first set bit, so crc becomes 0 ^ 4129 = 4129.
                       feedback = (bitValue ^ (((crc & 32768) == 32768) ? 1 : 0)) != 0;
                       // Drops the top bit before shifting, keeping the register within 16 bits.
                       crc = unchecked((ushort)((crc & 32767) << 1));
                       if (feedback)
                           crc = crc ^ 4129;
                       bit = bit - 1;
                    } while (bit >= 0);
                    index = index + 1;
                } while (index < text.Length);
            }
            return (uint)crc;
        } 
        public Utils()
        {
        }
        /// <summary>
        /// Only suppresses finalization and releases nothing.
        /// </summary>
        public void __dtor()
        {
            System.GC.SuppressFinalize(this);
        }
    }
}
