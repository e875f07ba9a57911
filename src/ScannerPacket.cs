using System;

namespace TrxAndroidServer
{
    public class ScannerPacket
    {
        public byte Mode = 0;
        public bool SquelchState = false;
        public bool UnmutedState = false;
        public bool XFState = false;
        public ushort BattLevel = 0;
        /// <summary>
        /// Nothing in this class keeps the ushort fields and their paired byte arrays in step, so
        /// callers must fill both if both are read.
        /// </summary>
        public byte[] BattLevelBytes = new byte[2];
        public ushort RssiLevel = 0;
        public byte[] RssiLevelBytes = new byte[2];
        public ushort ZeroMatic = 0;
        public byte[] ZeroMaticBytes = new byte[2];
        public byte Red = 0;
        public byte Green = 0;
        public byte Blue = 0;
        public int freq = 0;
        public byte[] freqByte = new byte[4];
        public byte rxmode = 0;
        public int tgrp = 0;
        public int radioID = 0;

        public short LE2SHORT(byte[] data)
        {
            // Reads the first two bytes little-endian, low byte first: {0x34, 0x12} gives 0x1234.
            // The cast to short makes {0xFF, 0xFF} give -1. Fewer than two elements throws
            // IndexOutOfRangeException.
            return (short)((data[1] << 8) | data[0]);
        }
        public byte[] SHORT2LE(Int16 data)
        {
            byte[] temp = new byte[2];
            temp[0] = (byte)(data & 255);
            temp[1] = (byte)((data >> 8) & 255);
            return temp;
        }
        public int LE2INT(byte[] data)
        {
            // Needs four bytes. If data[3] has its top bit set, the result is negative: {0, 0, 0,
            // 0x80} gives int.MinValue.
            return (data[3] << 24) | (data[2] << 16) | (data[1] << 8) | data[0];
        }
        public byte[] INT2LE(int data)
        {
            // This is the inverse of LE2INT. Each mask with 255 keeps one byte, even when the
            // shifts on a negative value carry sign bits.
            byte[] temp = new byte[4];
            temp[0] = (byte)(data & 255);
            temp[1] = (byte)((data >> 8) & 255);
            temp[2] = (byte)((data >> 16) & 255);
            temp[3] = (byte)((data >> 24) & 255);
            return temp;
        }
    }
}
