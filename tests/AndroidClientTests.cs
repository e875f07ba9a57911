using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class AndroidClientTests
{
    /// <summary>
    /// Port 18086 is the NetworkPortNumber that ScannerTests.Running sets. The client gets 10
    /// seconds to finish and must exit with code 0.
    /// </summary>
    static List<string> RunClient(FormHarness h, string args)
    {
        List<string> output = new List<string>();
        Process client = h.Start("android_client.py", "--port 18086 " + args, output);
        Assert.True(FormHarness.Pump(() => client.HasExited, 10000));
        Assert.True(client.ExitCode == 0, string.Join("\n", output));   // every checksum was good
        return output;
    }

    [Fact]
    public void TheClientGetsLcdStatusAndRemoteFlagAndItsKeysReachTheScanner()
    {
        using (FormHarness h = new FormHarness(ScannerTests.Running + "RemoteControl=True\n"))
        {
            List<string> scanner = new List<string>();
            h.StartScanner(scanner);
            h.Open();
            h.Click("btnStart_Click");
            // The LCD text shows the serial link is up before the client connects.
            Assert.True(FormHarness.Pump(() => h.Lcd.Contains("County Fire")));

            List<string> client = RunClient(h, "--request --key 31 --seconds 2");
            Assert.True(FormHarness.Has(client, "D SCAN             | County Fire      | Dispatch"));
            Assert.True(FormHarness.Has(client, "S mode=1 squelch=1 unmuted=1 battery=412 rssi=37 zeromatic=2 led=0,255,0 freq=460125000 rxmode=2"));
            Assert.True(FormHarness.Has(client, "R remote=1"));
            Assert.True(FormHarness.Has(scanner, "key 31"));
            TextBox log = h.Get<TextBox>("tConnLog");
            Assert.True(FormHarness.Pump(() => log.Text.Contains("Client Disconnected")), log.Text);
            // The log names the client's address and port.
            Assert.Contains("127.0.0.1:", log.Text);

            FormHarness.Pump(() => false, 1000);   // the listener takes up to half a second to listen again
            // a client that shuts its sending side has gone too: the server reads the end of its stream
            using (TcpClient quiet = new TcpClient("127.0.0.1", 18086))
            {
                quiet.Client.Shutdown(SocketShutdown.Send);
                // Two disconnects in all: the first client and this one.
                Assert.True(FormHarness.Pump(() => Regex.Matches(log.Text, "Client Disconnected").Count == 2), log.Text);
            }

            // Give the listener time to listen again before the next client.
            FormHarness.Pump(() => false, 1000);
            Assert.True(FormHarness.Has(RunClient(h, "--request --seconds 1"), "R remote=1"), "the next client is accepted");
        }
    }

    /// <summary>
    /// Two seconds of a 440 Hz sine at 8000 samples/s with amplitude 8000: 16000 shorts, 32000
    /// bytes, in the machine's byte order.
    /// </summary>
    static byte[] Tone()
    {
        return Enumerable.Range(0, 16000).SelectMany(i => BitConverter.GetBytes((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000)))).ToArray();
    }

    // is the audio a stretch of the looped input?
    static bool FromInput(byte[] audio, byte[] input)
    {
        // Latin-1 (code page 28591) maps each byte to one char, so the string search is a byte
        // search. The repeated input covers a stretch that wraps past the end of the loop.
        string looped = Encoding.GetEncoding(28591).GetString(input.Concat(input).Concat(input).ToArray());
        // An empty string is found in any string, so empty audio is refused first. Only the first
        // input.Length bytes are compared.
        return audio.Length > 0 && looped.Contains(Encoding.GetEncoding(28591).GetString(audio.Take(input.Length).ToArray()));
    }

    [DllImport("libgsm.so.1")]
    static extern IntPtr gsm_create();
    [DllImport("libgsm.so.1")]
    static extern int gsm_option(IntPtr gsm, int opt, ref int val);
    [DllImport("libgsm.so.1")]
    static extern int gsm_decode(IntPtr gsm, byte[] source, short[] dest);

    // Microsoft GSM 6.10 blocks (65 bytes: 33 + 32 in libgsm's WAV49 mode) back to samples
    static short[] DecodeGsm(byte[] blocks)
    {
        IntPtr gsm = gsm_create();
        int on = 1;
        gsm_option(gsm, 4, ref on);
        List<short> samples = new List<short>();
        // Only whole 65-byte blocks are decoded, and a trailing partial block is dropped. Each
        // block gives 2 × 160 = 320 samples.
        for (int at = 0; at + 65 <= blocks.Length; at += 65)
        {
            foreach (int[] part in new[] { new[] { 0, 33 }, new[] { 33, 32 } })
            {
                // Both halves go into a 33-byte frame. The 32-byte second half leaves the last
                // byte zero.
                byte[] frame = new byte[33];
                short[] pcm = new short[160];
                Array.Copy(blocks, at + part[0], frame, 0, part[1]);
                // One decoder state is used for all frames, in order, since GSM decoding carries
                // state from frame to frame.
                gsm_decode(gsm, frame, pcm);
                samples.AddRange(pcm);
            }
        }
        return samples.ToArray();
    }

    [Fact]
    public void TheAudioInputGoesToTheClientPlainOrCompressedAndListenLocallyPlaysIt()
    {
        using (FormHarness h = new FormHarness(ScannerTests.Running))
        {
            byte[] tone = Tone();
            string input = Path.Combine(h.Folder, "in.raw"), played = Path.Combine(h.Folder, "out.raw");
            File.WriteAllBytes(input, tone);
            Environment.SetEnvironmentVariable("WINMM_IN", input);
            Environment.SetEnvironmentVariable("WINMM_OUT", played);
            h.StartScanner(new List<string>());
            h.Open();
            h.Click("btnStart_Click");
            CheckBox listen = h.Get<CheckBox>("ListenChkBox");
            listen.Checked = true;
            List<string> client = RunClient(h, "--audio plain.raw --seconds 2");
            Assert.True(FormHarness.Has(client, "n 1920 bytes"));
            Assert.True(FromInput(File.ReadAllBytes("plain.raw"), tone));
            listen.Checked = false;
            // Let buffers written before the switch-off reach the file first.
            FormHarness.Pump(() => false, 500);
            byte[] output = File.ReadAllBytes(played);
            FormHarness.Pump(() => false, 500);
            Assert.Equal(output.Length, new FileInfo(played).Length);   // switched off live
            // what is played is the input, but for the silence of an empty output buffer now and then
            byte[][] chunks = Enumerable.Range(0, output.Length / 640).Select(i => output.Skip(i * 640).Take(640).ToArray()).Where(c => c.Any(b => b != 0)).ToArray();
            // More than ten non-silent 640-byte chunks (40 ms each), with at least three quarters
            // of them from the input. For example, 40 chunks need 30.
            Assert.True(chunks.Length > 10 && chunks.Count(c => FromInput(c, tone)) >= chunks.Length * 3 / 4, "Listen Locally plays the input");

            h.Click("btnStop_Click");
            // The stopped listener must end before Start makes a new one.
            h.Settle();
            h.Get<CheckBox>("CompressAudioChkBox").Checked = true;
            h.Click("btnStart_Click");
            client = RunClient(h, "--audio gsm.raw --seconds 2");
            // 195 bytes is three 65-byte GSM blocks, which is 960 samples. That is the same audio
            // as a plain 1920-byte packet.
            Assert.True(FormHarness.Has(client, "N 195 bytes") && !FormHarness.Has(client, "n 1920"));
            short[] decoded = DecodeGsm(File.ReadAllBytes("gsm.raw"));
            // The first second of the tone as samples.
            short[] expected = Enumerable.Range(0, 8000).Select(i => BitConverter.ToInt16(tone, 2 * i)).ToArray();
            // The first block's 320 samples are left out. Lags 0–199 span many 440 Hz periods
            // (about 18 samples each), so some lag lines up the phase wherever the capture began.
            double best = Enumerable.Range(0, 200).Max(lag => Correlation(decoded.Skip(320).Take(1600).ToArray(), expected.Skip(lag).Take(1600).ToArray()));
            Assert.True(best > 0.9, "decoded GSM follows the input: " + best);
        }
    }

    /// <summary>
    /// Normalised correlation: 1 for the same shape at any gain. b must be at least as long as a.
    /// An all-zero input gives 0/0 = NaN, which fails any &gt; test. Each product is at most 2^30,
    /// so it fits in int.
    /// </summary>
    static double Correlation(short[] a, short[] b)
    {
        double ab = 0, aa = 0, bb = 0;
        for (int i = 0; i < a.Length; i++)
        {
            ab += a[i] * b[i];
            aa += a[i] * a[i];
            bb += b[i] * b[i];
        }
        return ab / Math.Sqrt(aa * bb);
    }
}
