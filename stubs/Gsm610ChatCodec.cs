// Stand-in for Gsm610ChatCodec from the NAudio network chat sample, which no package serves.
// Real GSM 06.10 encoding of 8 kHz mono 16-bit audio in the Microsoft GSM 6.10 layout
// (65 bytes per 320 samples), handed on to libgsm (Debian's libgsm1) in its WAV49 mode.
using System;
using System.Runtime.InteropServices;

namespace TrxAndroidServer
{
    class Gsm610ChatCodec : INetworkChatCodec
    {
        const int GSM_OPT_WAV49 = 4;
        const int FrameSamples = 160;

        [DllImport("libgsm.so.1")]
        static extern IntPtr gsm_create();
        [DllImport("libgsm.so.1")]
        static extern int gsm_option(IntPtr gsm, int opt, ref int val);
        [DllImport("libgsm.so.1")]
        static extern void gsm_encode(IntPtr gsm, short[] source, byte[] dest);

        IntPtr gsm = IntPtr.Zero;

        public byte[] Encode(byte[] data, int offset, int length)
        {
            if (gsm == IntPtr.Zero)
            {
                gsm = gsm_create();
                int on = 1;
                gsm_option(gsm, GSM_OPT_WAV49, ref on);
            }
            int pairs = length / (4 * FrameSamples);
            byte[] output = new byte[pairs * 65];
            short[] samples = new short[FrameSamples];
            byte[] frame = new byte[33];
            for (int f = 0; f < pairs * 2; f++)
            {
                Buffer.BlockCopy(data, offset + f * 2 * FrameSamples, samples, 0, 2 * FrameSamples);
                gsm_encode(gsm, samples, frame);
                // WAV49: the first frame of a pair gives 32 bytes, the second 33
                Array.Copy(frame, 0, output, (f / 2) * 65 + (f % 2) * 32, 32 + f % 2);
            }
            return output;
        }
    }
}
