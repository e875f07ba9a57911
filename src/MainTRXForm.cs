/*
 * Bridges a scanner on a serial port, an audio capture device and one TCP client, and shows the
 * scanner's LCD, status and calls on a Windows form. A 500 ms timer asks the scanner for its LCD.
 * Each LCD reply is forwarded to the client and redrawn, then triggers a status request. Each
 * status reply is forwarded and, when logging is enabled and the squelch or unmute bit is set,
 * triggers a call-info request whose result goes to the call list and an optional CSV file.
 * Captured audio is cut into 1920-byte chunks and sent in the same framed packet format. A
 * listener thread accepts one client at a time and starts a reader thread whose 9- or 10-byte
 * commands are answered with an info packet or turned into scanner key presses, with start, stop
 * and these threads coordinating through static flags such as KillThreads and connected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using TrxAndroidServer.Properties;
using System.Text.RegularExpressions;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace TrxAndroidServer
{
    /// <summary>
    /// The form holds all shared state: the serial receive buffer, the single response buffer the
    /// reply handlers read, the audio accumulator, and the static networking fields that the
    /// listener, handler and reader threads set and reset.
    /// </summary>
    public class MainTRXForm : Form
    {
        /// <summary>
        /// Gates the diagnostic console messages; most Console.WriteLine calls check it first.
        /// </summary>
        static bool isDebuging = false;
        /// <summary>
        /// Set true only at the end of a successful btnStart_Click and cleared in btnStop_Click. It
        /// decides whether stop logs the end and saves settings, whether the logging check box
        /// opens or closes the CSV at once, and which word the tray tooltip shows.
        /// </summary>
        static bool isactive = false;

        /// <summary>
        /// btnStart_Click opens the serial port only while this is set.
        /// </summary>
        bool UseCom = true;
     
        /// <summary>
        /// Last command read from the client. Byte 0 is the command letter, byte 7 is the key code
        /// for 'k', and byte 9 is the extra byte read only for 'k' (otherwise 0). The reader thread
        /// fills it and calls ProcAndroidCmdDelegate before its next read, so each command is
        /// handled before it can be overwritten.
        /// </summary>
        public static byte[] RecAndroidCmd = new byte[10];

        /// <summary>
        /// Latest decoded status reply. ProcessCallInfo reads its squelch and unmute flags and
        /// stores the last logged talkgroup and radio ID here to recognise repeats.
        /// </summary>
        ScannerPacket ScanPkt = new ScannerPacket();

        /// <summary>
        /// Wave-in device index found by product name in InitiateAudio. It stays -1 (the wave
        /// mapper in the Windows wave API) or keeps the previous match when no device name matches
        /// the selection.
        /// </summary>
        int curAudioDev = -1;

        /// <summary>
        /// Used only when CompressAudio is set: each 1920-byte chunk goes through Encode, and the
        /// result, whatever its length, is framed as an 'N' packet.
        /// </summary>
        INetworkChatCodec cod = new Gsm610ChatCodec();

        /// <summary>
        /// Collects captured PCM until 1920 bytes are ready. At 8000 Hz mono 16-bit that is 960
        /// samples, 120 ms of audio per packet.
        /// </summary>
        byte[] AudioBuffer = new byte[1920];

        /// <summary>
        /// True while a client is attached. The listener accepts only while it is false,
        /// SendPacketToAndroid writes only while it is true, and resetNetworking clears it.
        /// </summary>
        static bool connected = false;

        /// <summary>
        /// Product name of the capture device, restored from settings and matched with FindString;
        /// InitiateAudio refreshes it from the combo box text before settings are saved.
        /// </summary>
        string AudioSource = "";

        int srcRate = 8000;

        string fontBox = "Regular";

        /// <summary>
        /// TCP port to listen on. checkSettings replaces it with the validated PortNumber text on
        /// every start.
        /// </summary>
        int NetworkPortNumber = 8086;

        string ComPortName = "";

        /// <summary>
        /// Shared stop flag. Stop and network errors set it. SendPacketToAndroid,
        /// ReadNetworkService and the timeout handler give up while it is set. btnStart_Click
        /// clears it, and the listener clears it again when a new client connects.
        /// </summary>
        static bool KillThreads = false;

        /// <summary>
        /// CompressAudio picks encoded 'N' audio packets over raw 'n' ones and is locked while
        /// running.
        /// </summary>
        bool CompressAudio = false;
        /// <summary>
        /// AudioActive keeps InitiateAudio from opening a second capture. isClosing makes the UI
        /// helpers return at once. MinToTray and AutoStart mirror their check boxes.
        /// </summary>
        bool AudioActive = false;
        bool isClosing = false;
        bool MinToTray = false;
        bool AutoStart = false;

        /// <summary>
        /// Static so the static helpers can reach it. Stop closes its socket, so a blocked
        /// AcceptSocket throws and the listener thread leaves its loop.
        /// </summary>
        static TcpListener tcpListener = null;
        /// <summary>
        /// Writer on the client stream, created by the handler thread; SendPacketToAndroid uses it
        /// under lock(this).
        /// </summary>
        BinaryWriter NetworkStreamWriter = null;
        /// <summary>
        /// Stream that owns the client socket; resetNetworking closes it, which also ends a blocked
        /// read in the reader thread.
        /// </summary>
        static Stream NetStream = null;
        /// <summary>
        /// Recreated on each start; every accepted socket is appended, and the handler thread
        /// always takes the last one.
        /// </summary>
        ArrayList nSockets;

        /// <summary>
        /// Scanner requests use the same frame as its replies: 0x02, a command byte, 0x03, then the
        /// low byte of the sum of the bytes after 0x02. For this one, 0x41 + 0x03 = 0x44.
        /// </summary>
        private byte[] cmdGetStatus = { 0x02, 0x41, 0x03, 0x44 };
        private byte[] cmdGetCallInfo = { 0x02, 0x61, 0x03, 0x64 };
        private byte[] cmdGetLCD = { 0x02, 0x4c, 0x03, 0x4f };

        /// <summary>
        /// thdListener runs NetworkListenerThread. readSvc runs ReadNetworkService as a background
        /// thread, so it does not keep the process alive.
        /// </summary>
        static Thread thdListener = null;
        static Thread readSvc = null;

        // number of bytes read at a time in the scanner
        byte[] response = new byte[512];
        /// <summary>
        /// ComBuff gathers raw serial bytes, and ComBuffEnd counts the valid bytes at its start.
        /// Complete frames are copied to response from 0x02 through 0x03. The largest, a call-info
        /// frame with a 322-byte body, is 325 bytes and fits the 512-byte response. The remaining
        /// bytes are moved to the front.
        /// </summary>
        static int ComBuffMax = 4096;
        byte[] ComBuff = new byte[ComBuffMax];
        int ComBuffEnd;

        /// <summary>
        /// Set once the port opens and cleared on any serial failure or stop; the serial handlers
        /// and requests return at once while it is false.
        /// </summary>
        bool serialOpen = false;

        /// <summary>
        /// commands and legnths are parallel arrays: a reply command byte and its body length,
        /// counted between the command byte and 0x03. For 'L', 99 body bytes make a 103-byte frame:
        /// 0x02, 'L', 99 bytes, 0x03, checksum.
        /// </summary>
        private byte[] commands = { (byte)'A', (byte)'L', (byte)'P', (byte)'V', 0x61 };
        private int[] legnths = { 16, 99, 1, 13, 322 };

        /// <summary>
        /// Remembers that a serial failure was already reported, so a burst of failures shows only
        /// one message box; it is cleared just before the port is opened.
        /// </summary>
        bool alreadyErrored = false;

        const int LCDUpdateFreq = 1;

        /// <summary>
        /// Six 16-character rows (bytes 0 to 95) followed by three flag bytes at 96, 97 and 98,
        /// which updateLCDtext turns into icons.
        /// </summary>
        private byte[] LCDLines = new byte[99];

        /// <summary>
        /// islogging means write calls to the CSV file (LogChkBox, saved as SaveLogs).
        /// LoggingEnabled means request call info and show the call list at all (EnableLogChk,
        /// saved as Logging).
        /// </summary>
        bool islogging = false;
        bool LoggingEnabled = false;

        /// <summary>
        /// Number of call list columns; it sizes ColData and bounds the DisplayIndex values
        /// accepted from settings.
        /// </summary>
        int TotalCallCols = 13;

        /// <summary>
        /// Raw "DisplayIndex:Width" strings read per column from settings; an entry stays null when
        /// that column has no setting.
        /// </summary>
        string[] ColData;
        string FolderName;
        /// <summary>
        /// Static; sent to the client as byte 7 of the 'R' packet.
        /// </summary>
        static bool RemoteControllable = false;
        string BaseName = "Traffic";
        bool AppendDate = true;
        /// <summary>
        /// yyyyMMdd of the dated CSV that is open now; AddCallLog opens a new file when today
        /// differs.
        /// </summary>
        string CurFileDate = "";
        CsvFileWriter CsvFile = null;
        /// <summary>
        /// When true, the next call is logged even if its talkgroup and radio ID match the last
        /// one. It is set on start and whenever the status or call-info checks find the receiver
        /// quiet.
        /// </summary>
        bool newcall = true;
        /// <summary>
        /// Maximum rows kept in the call list; 0 or less keeps every row.
        /// </summary>
        int CallLogLimit = 1000;

        /// <summary>
        /// Static delegates let static thread code, the reader and resetNetworking, reach this form
        /// instance. They are set in the constructor, so resetNetworking must not run before a form
        /// exists.
        /// </summary>
        private static Action ProcAndroidCmdDelegate = null;
        private static Action<string> SetConLogDelegate = null;

        /// <summary>
        /// Fonts are loaded first because selecting an LCD font item raises SelectedIndexChanged,
        /// which builds fonts from the families LoadFont fills.
        /// </summary>
        public MainTRXForm()
        {
            ProcAndroidCmdDelegate = new Action(ProcRevcCmdFromAndroid);
            SetConLogDelegate = new Action<string>(SetConLog);

            LoadFont();
            FolderName = Directory.GetCurrentDirectory();

            ColData = new string[TotalCallCols];

            InitializeComponent();

            // Holding Shift at startup offers to skip the saved settings; answering Yes keeps the
            // built-in defaults.
            if ((ModifierKeys & Keys.Shift) != 0)
            {
                if (MessageBox.Show("Don't load current saved settings?", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    getSettings();
                }
            }
            else
            {
                getSettings();
            }

            List<WaveInCapabilities> devList = new List<WaveInCapabilities>();
            // Lists each wave-in device by product name. The combo box is sorted, so list
            // positions are not device numbers, which is why InitiateAudio looks the device up by
            // name again.
            for (int device = 0; device < WaveIn.DeviceCount; device++)
            {
                WaveInCapabilities capabilities = WaveIn.GetCapabilities(device);
                devList.Add(capabilities);
            }
            AudioSrcList.Items.Clear();
            foreach (WaveInCapabilities cap in devList)
            {
                AudioSrcList.Items.Add(cap.ProductName);
            }

            if (AudioSource != "")
            {
                // FindString returns -1 when no entry starts with the saved name, and
                // SelectedIndex -1 leaves nothing selected, so Start will then ask for a device.
                int foundsource = AudioSrcList.FindString(AudioSource);
                AudioSrcList.SelectedIndex = foundsource;
            }

            PortNumber.Text = NetworkPortNumber.ToString();

            // Ordering by length first puts COM10 after COM9 instead of after COM1.
            var portNames = from port in SerialPort.GetPortNames()
                            orderby port.Length, port
                            select port;
            foreach (var portName in portNames)
            {
                ComPortList.Items.Add(portName);
            }

            if (ComPortName != "")
            {
                int foundport = ComPortList.FindString(ComPortName);
                ComPortList.SelectedIndex = foundport;
            }

            // Setting the index raises LCDFontBox_SelectedIndexChanged, which applies the matching
            // font to the LCD box.
            if (fontBox != "")
            {
                int foundfont = LCDFontBox.FindString(fontBox);
                LCDFontBox.SelectedIndex = foundfont;
            }

            // Each Checked assignment raises that box's CheckedChanged handler when the value
            // changes, which copies it straight back into the same field. With isactive false,
            // those handlers open no file and start no audio.
            isactive = false;
            RemoteControl.Checked = RemoteControllable;
            ListenChkBox.Checked = ListenToAudio;
            MinToTrayChkBox.Checked = MinToTray;
            AutoStartChkBox.Checked = AutoStart;
            CompressAudioChkBox.Checked = CompressAudio;
            LogChkBox.Checked = islogging;
            EnableLogChk.Checked = LoggingEnabled;
            // Called directly because CheckedChanged does not fire when the box keeps its default
            // unchecked state, yet the enabled states of the logging controls still have to be
            // set.
            EnableLogChk_CheckedChanged(null, null);
            // SerialPort raises DataReceived on a worker thread, so the whole reply chain (LCD,
            // status, call info) runs off the UI thread.
            serialPort1.DataReceived += new SerialDataReceivedEventHandler(SerialPort1_DataReceived);
            LCDBox.Text = "";
            SwapButtons(false);
            SetText("      TRX" + Environment.NewLine + "    Android" + Environment.NewLine + "     Server" +
                Environment.NewLine +  Environment.NewLine + "    OFFLINE");

            // AutoStart runs the full start from the constructor, before the form is shown; any
            // failure shows its message box at that point.
            if (AutoStart)
            {
                btnStart_Click(null, null);
            }
        }

        /// <summary>
        /// Runs on the reader thread for each command. 'c' is answered with an 'R' info packet, and
        /// 'k' sends the key code in byte 7 to the scanner as a key frame; other letters are
        /// ignored.
        /// </summary>
        public void ProcRevcCmdFromAndroid()
        {
            switch (RecAndroidCmd[0])
            {
                case (byte)'c':  // android is asking for current status
                    ProcessReqInfo(false);
                    break;
                case (byte)'k': // keydown lets process it
                    ProcessKeyPress(RecAndroidCmd[7]);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reader thread for the connected client. It reads fixed 9-byte commands and hands each to
        /// the form through ProcAndroidCmdDelegate, synchronously on this thread. Any error or
        /// short read resets networking and sets KillThreads, which ends the loop; the listener can
        /// then accept a new client.
        /// </summary>
        public static void ReadNetworkService()
        {
            if (KillThreads)
            {
                return;
            }

            BinaryReader NetworkReader = new BinaryReader(NetStream);

            byte[] data = new byte[10];

            int read = 0;

            while (!KillThreads)
            {
                try
                {
                    // ReadBytes blocks until 9 bytes arrive or the stream ends, so a shorter array
                    // means the client has closed.
                    byte[] received = NetworkReader.ReadBytes(9);
                    received.CopyTo(data, 0);
                    read = received.Length;
                    //should be 9 or more big, fewer only when the client has closed
                    if (read < 9)
                    {
                        throw new EndOfStreamException();
                    }
                    if (read == 9)
                    {
                        if (data[0] == 'k')
                        {
                            // The extra byte of a 'k' command is read straight away, so the next
                            // 9-byte read starts on the next command.
                            data[9] = NetworkReader.ReadByte();
                            read++;
                        }
                        else
                        {
                            data[9] = 0;
                        }
                        Array.Copy(data, RecAndroidCmd, 10);
                        if (ProcAndroidCmdDelegate != null)
                        {
                            ProcAndroidCmdDelegate();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (isDebuging)
                    {
                        Console.WriteLine("Read Network Service croaked, here's why: " + ex.Message);
                    }
                    resetNetworking();
                    KillThreads = true;
                }
            }

            // Closing the reader also closes NetStream, which owns the socket.
            if (NetworkReader != null)
            {
                NetworkReader.Close();
                NetworkReader.Dispose();
            }

            if (isDebuging)
            {
                Console.WriteLine("ReadService closed");
            }
        }

        /// <summary>
        /// Opens the selected device at 8000 Hz mono 16-bit with 500 ms buffers and hooks
        /// Audio_DataAvailable; local listening opens its own second capture on the same device.
        /// Exceptions reach btnStart_Click, which reports an audio error and stops.
        /// </summary>
        private void InitiateAudio()
        {
            // exit if already running
            if (AudioActive)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Audio already initialized");
                }
                return;
            }

            // reset counter
            curBufCount = 0;

            // get current device number
            for (int device = 0; device < WaveIn.DeviceCount; device++)
            {
                WaveInCapabilities pscap = WaveIn.GetCapabilities(device);
                if (pscap.ProductName.Equals(AudioSrcList.GetItemText(AudioSrcList.SelectedItem)))
                {
                    curAudioDev = device;
                    break;
                }
            }

            if (isDebuging)
            {
                Console.WriteLine("Initializing Audio");
            }

            // Stored so saveSettings writes the name in use and the next start can reselect it.
            AudioSource = AudioSrcList.Text;

            sourceStream = new WaveIn();
            sourceStream.BufferMilliseconds = 500;
            sourceStream.DeviceNumber = curAudioDev;

            if (CompressAudio)
            {
                sourceStream.WaveFormat = new WaveFormat(srcRate, 1);
            }
            else
            {
                sourceStream.WaveFormat = new WaveFormat(srcRate, 1);
            }

            sourceStream.DataAvailable += this.Audio_DataAvailable;
            if (ListenToAudio)
            {
                StartListening();
            }

            sourceStream.StartRecording();

            AudioActive = true;
            if (isDebuging)
            {
                Console.WriteLine("Audio Initialized");
            }
        }

        /// <summary>
        /// Writes a whole framed packet under lock(this), so packets from the audio callback and
        /// the serial thread do not interleave on the stream. It does nothing without a connected
        /// client, and a failed write marks the client as lost.
        /// </summary>
        private void SendPacketToAndroid(byte[] data)
        {
            if (KillThreads)
            {
                return;
            }
            try
            {
                if (connected && NetworkStreamWriter != null)
                {
                    lock (this)
                    {
                        NetworkStreamWriter.Write(data, 0, data.Length);
                        NetworkStreamWriter.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("SendPacket to Android errored: " + ex.Message);
                }
                KillThreads = true;
                resetNetworking();
            }
        }

        /// <summary>
        /// Bytes carried over in AudioBuffer from the previous callback; InitiateAudio resets it to
        /// 0.
        /// </summary>
        int curBufCount = 0;

        /// <summary>
        /// Cuts capture into fixed 1920-byte chunks. Example: a 500 ms callback brings 8000 bytes;
        /// with nothing carried, four chunks (7680 bytes) go out and 320 bytes stay as curBufCount.
        /// Because the test is strictly greater, exactly 1920 pending bytes wait for the next
        /// callback instead of being sent.
        /// </summary>
        void Audio_DataAvailable(object sender, WaveInEventArgs e)
        {
            int read = e.BytesRecorded;
            int pos = 0;
            int wantlen = 1920;

            while ((read + curBufCount) > wantlen)
            {

                // Fills the chunk from where the carried bytes end. After the first chunk
                // curBufCount is 0, so later chunks are whole 1920-byte slices.
                Array.Copy(e.Buffer, pos, AudioBuffer, curBufCount, wantlen - curBufCount);
                pos += (wantlen - curBufCount);
                read -= (wantlen - curBufCount);
                curBufCount = 0;

                if (CompressAudio)
                {
                    byte[] compressed = cod.Encode(AudioBuffer, 0, wantlen);
                    makeAudioPacket(compressed, compressed.Count());
                    compressed = null;
                }
                else
                {
                    makeAudioPacket(AudioBuffer, wantlen);
                }
            }

            // The leftover, always at most 1920 bytes, moves to the front and waits for the next
            // callback.
            Array.Copy(e.Buffer, pos, AudioBuffer, 0, read);
            curBufCount = read;
        }

        /// <summary>
        /// Tears down what btnStart_Click started. It is reached from the button, form closing,
        /// serial errors, the response timeout and the listener's error path, so it runs on the UI,
        /// serial and listener threads and may run more than once. The timers stop first so no new
        /// scanner request is written while the port closes.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            ComPortTimeout.Stop();
            UpdateDataTimer.Stop();
            KillThreads = true;

            btnConfigLogging.Enabled = true;
            if (CsvFile != null)
            {
                CsvFile.Close();
                CsvFile.Dispose();
                CsvFile = null;
            }

            // Errors while closing the port are ignored; serialOpen is cleared either way so later
            // serial handlers return early.
            if (serialOpen)
            {
                try
                {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Close();
                }
                catch { }
                serialOpen = false;
            }

            SetText("      TRX" + Environment.NewLine + "    Android" + Environment.NewLine + "     Server" +
                Environment.NewLine + Environment.NewLine + "    OFFLINE");

            ClearLED();

            StopListening();

            if (sourceStream != null)
            {
                sourceStream.StopRecording();
                sourceStream.Dispose();
                sourceStream = null;
            }

            AudioActive = false;

            resetNetworking();

            // Closing the listener socket makes a blocked AcceptSocket throw. KillThreads is
            // already true, so the listener's catch does not call stop again.
            if (tcpListener != null)
            {
                tcpListener.Server.Close();
                tcpListener.Stop();
                tcpListener = null;
            }


            if (thdListener != null)
            {
                thdListener.Abort();
                thdListener = null;
            }

            if (NetworkStreamWriter != null)
            {
                NetworkStreamWriter.Dispose();
                NetworkStreamWriter = null;
            }

            SwapButtons(false);
            // Only a run that fully started logs its end and saves settings; a stop during form
            // closing skips saving.
            if (isactive)
            {
                SetConLog("Connections Ended" + Environment.NewLine);
                if (isDebuging)
                {
                    Console.WriteLine("Finished Closed!");
                }
                if (!isClosing)
                {
                    CallSaveSettings();
                }
                isactive = false;
            }
        }

        /// <summary>
        /// Frames an audio chunk as 'n' (raw) or 'N' (encoded): 7 header bytes, the payload at
        /// offset 7 (iden is 0), and two checksum bytes. Example: a raw 1920-byte chunk gives len
        /// 1929 = 0x0789, so bytes 1 and 2 are 0x89 and 0x07.
        /// </summary>
        private void makeAudioPacket(byte[] datain, int datalen)
        {
            int iden = 0;

            byte[] datapkt = new byte[datalen + 7 + iden + 2];

            //just to make it pretty, wanted to use the same numbering system
            // as the android app.  16==Pl, 83 == Status, 68 == Lcd

            //icing on the cake
            datapkt[0] = Convert.ToByte('n');

            if (CompressAudio)
            {
                datapkt[0] = Convert.ToByte('N');
            }


            //lovely little endian
            int len = datalen + 7 + iden + 2;
            datapkt[1] = Convert.ToByte(len & 0xff);
            datapkt[2] = Convert.ToByte((len & 0xff00) >> 8);

            //filler
            datapkt[3] = 0;
            datapkt[4] = 0;
            datapkt[5] = 0;
            datapkt[6] = 0;

            Array.Copy(datain, 0, datapkt, 7 + iden, datalen);
            // The checksum covers every byte before it. A 1920-byte chunk can sum far past 65535,
            // so only the sum's low 16 bits are sent.
            int packetchecksum = PacketCheckSum(datapkt, datalen + iden + 7);
            datapkt[datalen + 7 + iden + 0] = Convert.ToByte(packetchecksum & 0xff);
            datapkt[datalen + 7 + iden + 1] = Convert.ToByte((packetchecksum & 0xff00) >> 8);
            SendPacketToAndroid(datapkt);
        }

        /// <summary>
        /// Handles an 'L' reply. The 99 bytes after the command byte become LCDLines, and they are
        /// copied into the packet before updateLCDtext rewrites LCDLines in place. The client
        /// therefore gets the scanner's raw bytes, and only the local box shows substituted codes.
        /// The packet is 99 + 9 = 108 bytes.
        /// </summary>
        private void sendLcd()
        {
            Array.Copy(response, 2, LCDLines, 0, 99);
            byte[] datapkt = new byte[99 + 9];

            Array.Copy(LCDLines, 0, datapkt, 7, 99);
            updateLCDtext(LCDLines);

            //just to make it pretty, wanted to use the same numbering system
            // as the android app.  16==Pl, 83 == Status, 68 == Lcd

            //icing on the cake
            datapkt[0] = Convert.ToByte('D');

            //lovely little endian
            int len = 99 + 9;
            datapkt[1] = Convert.ToByte(len & 0xff);
            datapkt[2] = Convert.ToByte((len & 0xff00) >> 8);

            //filler
            datapkt[3] = 0;
            datapkt[4] = 0;
            datapkt[5] = 0;
            datapkt[6] = 0;

            int packetchecksum = PacketCheckSum(datapkt, 99 + 7);
            datapkt[99 + 7] = Convert.ToByte(packetchecksum & 0xff);
            datapkt[99 + 8] = Convert.ToByte((packetchecksum & 0xff00) >> 8);

            SendPacketToAndroid(datapkt);

            // Each LCD reply requests a status reply here, so one timer tick drives an LCD, status
            // and optional call-info exchange.
            try
            {
                if (serialOpen)
                {
                    serialPort1.Write(cmdGetStatus, 0, cmdGetStatus.Length);
                    ComPortTimeout.Start();
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Serial communications failed sending get status " + ex.Message);
                }
                // olderr records whether a failure was already reported. btnStop_Click runs before
                // the message box, so the timers and port are already shut while the box is shown.
                bool olderr = alreadyErrored;
                alreadyErrored = true;
                serialOpen = false;
                btnStop_Click(null, null);
                if (!olderr)
                {
                    MessageBox.Show("There was a problem communicating with the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// isClosing is set first, so the UI helpers called during stop return at once instead of
        /// invoking onto a closing form, and stop skips saving settings.
        /// </summary>
        private void MainTRXForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            isClosing = true;
            btnStop_Click(sender, e);
        }


        /// <summary>
        /// Sent on every UpdateDataTimer tick. Each request starts the 2.5 s ComPortTimeout, and
        /// any incoming serial data stops it, so a scanner that never answers causes a stop.
        /// </summary>
        public void ReqLCDFromScanner()
        {

            try
            {
                if (serialOpen)
                {
                    serialPort1.Write(cmdGetLCD, 0, cmdGetLCD.Length);
                    ComPortTimeout.Start();
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Serial communications failed sending get LCD" + ex.Message);
                }
                bool olderr = alreadyErrored;
                alreadyErrored = true;
                serialOpen = false;
                btnStop_Click(null, null);
                if (!olderr)
                {
                    MessageBox.Show("There was a problem communicating with the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Called only from ProcessStatusUpdate, when logging is enabled and the squelch or unmute
        /// flag is set.
        /// </summary>
        public void ReqCallInfoFromScanner()
        {

            try
            {
                if (serialOpen)
                {
                    serialPort1.Write(cmdGetCallInfo, 0, cmdGetCallInfo.Length);
                    ComPortTimeout.Start();
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Serial communications failed sending get Call Info" + ex.Message);
                }
                bool olderr = alreadyErrored;
                alreadyErrored = true;
                serialOpen = false;
                btnStop_Click(null, null);
                if (!olderr)
                {
                    MessageBox.Show("There was a problem communicating with the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Appends the waiting bytes to ComBuff, stops the response timeout, and scans for frames.
        /// A single read over 4096 bytes is dropped with a warning and not scanned.
        /// </summary>
        private void SerialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (!serialOpen)
            {
                return;
            }
            ComPortTimeout.Stop();
            int numRead = 0;
            int avail = serialPort1.BytesToRead;
            try
            {
                byte[] rxbuffAvail = new byte[avail];
                // new data is appended on to the end
                numRead = serialPort1.Read(rxbuffAvail, 0, avail);

                if (numRead > ComBuffMax)
                {
                    if (isDebuging)
                    {
                        Console.WriteLine("Serial data flooding ");
                    }
                    MessageBox.Show("Receiving too much data, please disable CC data on the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // If the new bytes would not fit, the buffered backlog is discarded first.
                // Example: 4000 buffered plus 200 new is 4200 > 4096, so ComBuffEnd becomes 0 and
                // only the 200 new bytes remain.
                if (numRead + ComBuffEnd > ComBuffMax)
                {
                    if (isDebuging)
                    {
                        Console.WriteLine("overfull buffer, dumping it");
                    }
                    ComBuffEnd = 0;
                }

                Array.Copy(rxbuffAvail, 0, ComBuff, ComBuffEnd, numRead);

                ComBuffEnd += numRead;
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Serial communications failed in data received avail=" + avail + "  numread=" + numRead + " ComBuffEnd="+ComBuffEnd
                        +Environment.NewLine+ ex.Message);
                }
                bool olderr = alreadyErrored;
                serialOpen = false;
                btnStop_Click(null, null);
                if (!olderr)
                {
                    MessageBox.Show("There was a problem communicating with the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            Process_SerialBuffer();
        }

        /// <summary>
        /// Finds complete frames in ComBuff. A frame starts with 0x02 and a known command byte
        /// whose body length is n. It takes n + 4 bytes, with 0x03 at offset n + 2 and, at n + 3,
        /// the low byte of the sum of offsets 1 through n + 2. Incomplete frames stay in the buffer
        /// for the next DataReceived.
        /// </summary>
        private void Process_SerialBuffer()
        {
            if (!serialOpen)
            {
                return;
            }

            // look through the whole string for then command chars
            for (int y = 0; y < ComBuffEnd - 1; y++)
            {
                if (ComBuff[y] == 0x02 && commands.Contains(ComBuff[y + 1]))
                {
                    for (int z = 0; z < commands.Count(); z++)
                    {
                        if (ComBuff[y + 1] == commands[z])
                        {
                            // Example for 'A' (n = 16): with 0x02 at y, the frame needs y + 20
                            // valid bytes, 0x03 at y + 18 and the checksum at y + 19; response
                            // then gets the 19 bytes from 0x02 through 0x03.
                            if ( ((y + 1 + legnths[z] + 3) <= ComBuffEnd) &&
                                    ComBuff[y + 1 + legnths[z] + 1] == 0x03 &&
                                    CreatePacketChecksum(ComBuff, y + 1, (y + 1 + legnths[z] + 1), ComBuff[y + 1 + legnths[z] + 2]))
                            {
                                // copy out this buffer
                                Array.Copy(ComBuff, y, response, 0, 1 + legnths[z] + 2);
                                //now compress the buffer to remove ourselves
                                if (ComBuffEnd - ((y + 1 + legnths[z] + 3)) > 0)
                                {
                                    // Drops everything up to the end of the frame, including any
                                    // bytes ahead of it, and moves the rest to the front.
                                    // Process_SerialResponse runs before another frame is copied,
                                    // so response stays stable for the handler.
                                    Array.Copy(ComBuff, y + 1 + legnths[z] + 3, ComBuff, 0, ComBuffEnd - ((y + 1 + legnths[z] + 3)));
                                }
                                ComBuffEnd -= ((y + 1 + legnths[z] + 3));
                                Process_SerialResponse();
                            }
                        }
                    }
                }
            }
        }

        private void OldDoNotUseProcess_SerialBuffer()
        {

            if (KillThreads)
            {
                return;
            }

            // look through the whole buffer for then command and 0x03 packet end chars
            for (int x = 0; x < ComBuffEnd; x++)
            {
                if (ComBuff[x] == 0x02 && x + 1 <= ComBuffEnd && commands.Contains(ComBuff[x + 1]))
                {
                    for (int y = x; y < ComBuffEnd - 1; y++)
                    {
                        if (ComBuff[y] == 0x03 && y + 1 <= ComBuffEnd && CreatePacketChecksum(ComBuff, x + 1, (y), ComBuff[y + 1]))
                        {
                            // copy out this buffer
                            Array.Copy(ComBuff, x, response, 0, y + 1 - x);
                            //now compress the buffer to remove ourselves
                            if (y + 2 <= ComBuffEnd)
                            {
                                Array.Copy(ComBuff, y + 2, ComBuff, 0, ComBuffEnd - y - 2);
                            }
                            Process_SerialResponse();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the command byte of the copied frame. The 'P' and 'V' frames that
        /// Process_SerialBuffer also accepts land in the default branch.
        /// </summary>
        private void Process_SerialResponse()
        {
            if (!serialOpen)
            {
                return;
            }

            switch (response[1])
            {
                case (byte)'A':
                    ProcessStatusUpdate();
                    break;
                case (byte)'L':
                    sendLcd();
                    break;
                case (byte)'a':
                    ProcessCallInfo();
                    break;
                default:
                    if (isDebuging)
                    {
                        Console.WriteLine("Unknown Packet Received:" + BitConverter.ToString(response, 0, response.Length));
                    }
                    break;
            }
        }

        /// <summary>
        /// Sums pkt[start..end] inclusive and compares only the low byte. Example: 0x41, 0x10 and
        /// 0x03 sum to 0x54, so the checksum must be 0x54; a sum of 0x154 would also pass.
        /// </summary>
        public bool CreatePacketChecksum(byte[] pkt, int start, int end, byte checksum)
        {
            int cmdsum = 0;
            for (int x = start; x <= end; x++)
            {
                cmdsum += pkt[x];
            }

            if ((cmdsum & 0xff) != checksum)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the 14-byte 'R' reply: byte 7 is 1 when remote control is allowed, byte 11 is 'D'
        /// when disco is set, and the last two bytes are the sum. Example: remote allowed and disco
        /// false sum to 0x52 + 14 + 1 = 0x61, so the last two bytes are 0x61 and 0x00. Nothing is
        /// sent while the serial port is closed.
        /// </summary>
        public void ProcessReqInfo(bool disco = false)
        {
            if (!serialOpen) { return; }

            int len = 14;
            byte[] add = new byte[len];

            add[0] = Convert.ToByte('R');
            add[1] = Convert.ToByte(len & 0xff);
            add[2] = Convert.ToByte((len & 0xff00) >> 8);

            add[3] = 0;
            add[4] = 0;
            add[5] = 0;
            add[6] = 0;

            if (RemoteControllable)
            {
                add[7] = 0x1;
            }
            else
            {
                add[7] = 0x0;
            }

            add[8] = 0;
            add[9] = 0;
            add[10] = 0;
            add[11] = 0;

            if (disco)
            {
                add[11] = Convert.ToByte('D');
            }

            int addchecksum = PacketCheckSum(add, len - 2);
            add[len - 2] = Convert.ToByte(addchecksum & 0xff);
            add[len - 1] = Convert.ToByte((addchecksum & 0xff00) >> 8);
            SendPacketToAndroid(add);
        }

        /// <summary>
        /// Decodes an 'a' reply held in response. Talkgroups, radio IDs and frequencies are
        /// big-endian, with the most significant byte first. objid, tsysindex and the time fields
        /// are little-endian. Example: response[102..105] = 00 00 01 2C gives tgrp 0x12C = 300.
        /// </summary>
        public void ProcessCallInfo()
        {
            byte[] tmp = new byte[16];
            CallPacket call = new CallPacket();
            call.tsystype = response[168];
            // A type-2 call is dropped while ScanPkt.UnmutedState is false, and a type-0 call
            // while ScanPkt.SquelchState is false; both mark the next call as new, so it will be
            // logged.
            if (!ScanPkt.UnmutedState && call.tsystype == 2)
            {
                newcall = true;
                return;
            }
            if (!ScanPkt.SquelchState && call.tsystype == 0)
            {
                newcall = true;
                return;
            }

            call.tgrp = response[105] | response[104] << 8 | response[103] << 16 | response[102] << 24;
            call.radioID = response[113] | response[112] << 8 | response[111] << 16 | response[110] << 24;
            // Same talkgroup and radio ID as the last logged call counts as a repeat, unless
            // newcall was set by a quiet period in between.
            if (ScanPkt.tgrp == call.tgrp && ScanPkt.radioID == call.radioID && !newcall)
            {
                return;
            }
            ScanPkt.tgrp = call.tgrp;
            ScanPkt.radioID = call.radioID;
            newcall = false;
            call.tgrp2 = response[101] | response[100] << 8 | response[99] << 16 | response[98] << 24;
            call.radioID2 = response[109] | response[108] << 8 | response[107] << 16 | response[106] << 24;
            call.objid = (uint)(response[94] | (uint)response[95] << 8 | (uint)response[96] << 16 | (uint)response[97] << 24);
            call.tsysindex = (uint)(response[135] | (uint)response[136] << 8 | (uint)response[137] << 16 | (uint)response[138] << 24);
            call.vfreq = (uint)(response[159] | response[158] << 8 | response[157] << 16 | response[156] << 24);
            // Frequencies are divided by one million, the same scale SetStatus uses for the status
            // frequency.
            call.vfreq /= 1000000;
            call.cfreq = (uint)(response[163] | response[162] << 8 | response[161] << 16 | response[160] << 24);
            call.cfreq /= 1000000;
            call.sqmode = (ushort)(response[165] | response[164] << 8);
            call.sqval = (ushort)(response[167] | response[166] << 8);
            call.tsysStr();
            call.rectype = response[28];
            call.recStr();

            // Get the Other
            Array.Copy(response, 139, tmp, 0, 16);
            // tmp is reused; each copy fills all 16 bytes, so no text from the previous field
            // remains.
            call.other = Encoding.ASCII.GetString(tmp);


            // Get the long site name
            Array.Copy(response, 118, tmp, 0, 16);
            call.site = Encoding.ASCII.GetString(tmp);


            // Get the long system name
            Array.Copy(response, 64, tmp, 0, 16);
            call.sys = Encoding.ASCII.GetString(tmp);


            // Get the talkgroup Alphatag name
            Array.Copy(response, 47, tmp, 0, 16);
            call.atag = Encoding.ASCII.GetString(tmp);

            //get the long talkgroup Alphatag name
            Array.Copy(response, 81, tmp, 0, 16);
            call.tgrpInfo = Encoding.ASCII.GetString(tmp);


            // Get the call time
            call.tm_year = (ushort)(response[39] | response[40] << 8);
            // The year is stored as an offset from 1900 and the month from 0, as in C's struct tm,
            // hence +1900 and +1.
            call.tm_year += 1900;
            call.tm_mon = (ushort)(response[37] | response[38] << 8);
            call.tm_mon += 1;
            call.tm_mday = (ushort)(response[35] | response[36] << 8);
            call.tm_hour = (ushort)(response[33] | response[34] << 8);
            call.tm_min = (ushort)(response[31] | response[32] << 8);
            call.tm_sec = (ushort)(response[29] | response[30] << 8);
            call.calltime();

            AddCallLog(call);
        }

        /// <summary>
        /// Builds a 5-byte key frame: 0x02, 0x4B, key, 0x03, then the low byte of 0x4B + key +
        /// 0x03. Example: key 29 (the form's '1' button) gives 75 + 29 + 3 = 107 = 0x6B. The write
        /// starts the response timeout like the other requests.
        /// </summary>
        public void ProcessKeyPress(byte KeyPressed)
        {
            byte[] tmp = new byte[5];

            tmp[0] = 0x02;
            tmp[1] = 0x4B;
            tmp[2] = KeyPressed;
            tmp[3] = 0x03;
            tmp[4] = Convert.ToByte(((0x4B + KeyPressed + 0x03) & 0xff));

            try
            {
                if (serialOpen)
                {
                    serialPort1.Write(tmp, 0, 5);
                    ComPortTimeout.Start();
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Serial communications failed in sending keypress" + ex.Message);
                }
                bool olderr = alreadyErrored;
                alreadyErrored = true;
                serialOpen = false;
                btnStop_Click(null, null);
                if (!olderr)
                {
                    MessageBox.Show("There was a problem communicating with the scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Decodes the 16-byte 'A' body at response[2..17], shows it on the form, and forwards the
        /// same bytes as a 25-byte 'S' packet (7 header + 16 + 2 checksum). With logging enabled it
        /// then asks for call info while squelch or unmute is set, and otherwise marks the next
        /// call as new.
        /// </summary>
        public void ProcessStatusUpdate()
        {

            ScanPkt.Mode = response[2];

            // Byte 3 holds three flags in bits 0, 1 and 2. The 16-bit values that follow, and the
            // 32-bit frequency at 13..16, are little-endian.
            ScanPkt.SquelchState = ((response[3] & 0x1) == 0x1);
            ScanPkt.UnmutedState = (((response[3] & 0x2) >> 1) == 0x1);
            ScanPkt.XFState = (((response[3] & 0x4) >> 2) == 0x1);

            ScanPkt.BattLevel = (ushort)(response[4] | (response[5] << 8));
            ScanPkt.BattLevelBytes[0] = response[4];
            ScanPkt.BattLevelBytes[1] = response[5];

            ScanPkt.RssiLevel = (ushort)(response[6] | (response[7] << 8));
            ScanPkt.RssiLevelBytes[0] = response[6];
            ScanPkt.RssiLevelBytes[1] = response[7];

            ScanPkt.ZeroMatic = (ushort)(response[8] | (response[9] << 8));
            ScanPkt.ZeroMaticBytes[0] = response[8];
            ScanPkt.ZeroMaticBytes[1] = response[9];

            ScanPkt.Red = response[10];
            ScanPkt.Green = response[11];
            ScanPkt.Blue = response[12];

            ScanPkt.freq = response[13] | (response[14] << 8) | (response[15] << 16) | (response[16] << 24);
            ScanPkt.rxmode = response[17];

            SetStatus(ScanPkt);
            
            int len = 25;
            byte[] add = new byte[len];

            //just to make it pretty, wanted to use the same numbering system
            // as the android app.  16==Pl, 83 == Status, 68 == Lcd

            //icing on the cake
            add[0] = Convert.ToByte('S');
            add[1] = Convert.ToByte(len & 0xff);
            add[2] = Convert.ToByte((len & 0xff00) >> 8);

            //filler
            add[3] = 0;
            add[4] = 0;
            add[5] = 0;
            add[6] = 0;

            // len - 9 = 16 bytes: the whole status body, placed after the 7-byte header.
            Array.Copy(response, 2, add, 7, len - 9);
            int addchecksum = PacketCheckSum(add, len - 2);
            add[len - 2] = Convert.ToByte(addchecksum & 0xff);
            add[len - 1] = Convert.ToByte((addchecksum & 0xff00) >> 8);

            SendPacketToAndroid(add);

            if (LoggingEnabled)
            {
                if (ScanPkt.SquelchState || ScanPkt.UnmutedState)
                {
                    ReqCallInfoFromScanner();
                }
                else
                {
                    newcall = true;
                }
            }
        }

        /// <summary>
        /// Start order: validate inputs, clear KillThreads, open the CSV if file logging is on,
        /// open audio, open serial at 115200 baud, start the listener, save settings, switch
        /// buttons, and start the 500 ms poll timer that drives the whole scanner exchange. A
        /// failed step stops what has started and returns.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (!checkSettings())
            {
                return;
            }

            KillThreads = false;

            RemoteControllable = RemoteControl.Checked;

            if (islogging)
            {
                btnConfigLogging.Enabled = false;
                OpenCsv();
            }

            try
            {
                InitiateAudio();
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Initial connections failed " + ex.Message);
                }
                MessageBox.Show("There was a problem with the audio input device." + Environment.NewLine + ex.Message, "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnStop_Click(null, null);
                return;
            }

            if (isDebuging)
            {
                Console.WriteLine("Initiating Serial Communications");
            }
            try
            {
                if (!serialOpen && UseCom)
                {
                    alreadyErrored = false;
                    // The port name is taken from the list at start, so saveSettings stores the
                    // port actually opened.
                    ComPortName = ComPortList.GetItemText(ComPortList.SelectedItem);
                    serialPort1.PortName = ComPortName;
                    serialPort1.BaudRate = 115200;
                    serialPort1.Open();
                    if (isDebuging)
                    {
                        Console.WriteLine("Port Opened");
                    }
                    serialOpen = true;
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Initial connections failed" + ex.Message);
                }
                alreadyErrored = true;
                btnStop_Click(null, null);
                MessageBox.Show("There was a problem with the selected COM port." + Environment.NewLine + ex.Message, "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (isDebuging)
            {
                Console.WriteLine("Serial Communications Initiatied");
            }
            nSockets = new ArrayList();

            thdListener = new Thread(NetworkListenerThread);
            thdListener.Start();

            saveSettings();
            SwapButtons(true);
            UpdateDataTimer.Start();
            SetConLog("Connections Began" + Environment.NewLine);

            newcall = true;
            isactive = true;
        }

        /// <summary>
        /// Accepts one client at a time on every interface with a backlog of 1. After an accept it
        /// stops listening, so further clients are refused. Once resetNetworking clears connected,
        /// the loop listens again; while connected it checks every 500 ms. The loop ends only by
        /// exception, and the catch calls btnStop_Click only if KillThreads is not already set.
        /// </summary>
        public void NetworkListenerThread()
        {
            if (KillThreads)
            {
                return;
            }
            tcpListener = new TcpListener(IPAddress.Any, NetworkPortNumber);

            try
            {
                while (true)
                {
                    //if we aren't connected, try to accept once
                    //ignoring all other connections
                    if (!connected)
                    {
                        tcpListener.Start(1);
                        Socket soTemp = tcpListener.AcceptSocket();
                        if (soTemp.Connected)
                        {
                            tcpListener.Stop();
                            if (isDebuging)
                            {
                                Console.WriteLine(soTemp.RemoteEndPoint.ToString() + " connected.");
                            }
                            SetConLog(soTemp.RemoteEndPoint.ToString() + " Connected" + Environment.NewLine);
                            lock (this)
                            {
                                nSockets.Add(soTemp);
                                connected = true;
                                // we might be waiting for this and another thread might have reset it
                                KillThreads = false;
                                // Turns off WinForms' cross-thread access checks for all controls
                                // for the rest of the process.
                                CheckForIllegalCrossThreadCalls = false;
                            }
                            Thread thdHandler = new Thread(NetworkHandlerThread);
                            thdHandler.Start();
                        }
                    }
                    else  //we are connected, so we just sleep
                    {
                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Listener thread exception: " + ex.Message);
                }
                if (!KillThreads)
                {
                    btnStop_Click(null, null);
                }
            }

            if (isDebuging)
            {
                Console.WriteLine("NetworkListenerThread has ended.");
            }
        }


        /// <summary>
        /// Wraps the newest socket in a NetworkStream that owns it, so closing NetStream also
        /// closes the socket. It creates the writer used by SendPacketToAndroid, starts the reader
        /// as a background thread, and returns.
        /// </summary>
        public void NetworkHandlerThread()
        {
            if (isDebuging)
            {
                Console.WriteLine("Connecting to the Network Client");
            }
            NetStream = new NetworkStream((Socket)nSockets[nSockets.Count - 1], true);
            NetworkStreamWriter = new BinaryWriter(NetStream);
            if (isDebuging)
            {
                Console.WriteLine("Connection aquired!");
            }

            try
            {
                if (isDebuging)
                {
                    Console.WriteLine("Creating a readsvc, killthreads = "+Convert.ToString(KillThreads)+" and NetworkStream = "+
                        Convert.ToString(NetworkStreamWriter != null));
                }

                readSvc = new Thread(ReadNetworkService);
                readSvc.IsBackground = true;
                readSvc.Start();
                Console.WriteLine("Main loop exiting");
            }

            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("Killed in main loop, here's why:");
                    Console.WriteLine(ex.Message);
                }
                resetNetworking();
                KillThreads = true;
            }
            if (isDebuging)
            {
                Console.WriteLine("NetworkHandlerThread closed");
            }
        }


        /// <summary>
        /// Plain int sum of pkt[0..size-1]; callers send only its low 16 bits, low byte first.
        /// </summary>
        private int PacketCheckSum(byte[] pkt, int size)
        {
            int checksum = 0;
            for (int i = 0; i < size; i++)
            {

                checksum += pkt[i] & 0xff;
            }
            return checksum;
        }

        /// <summary>
        /// Reads Settings.ini, where an empty value means unset and leaves the default. Booleans
        /// are parsed with Convert.ToBoolean, so they must be "True" or "False" as saveSettings
        /// writes them. Columns are "DisplayIndex:Width", location "X:Y" and size "W:H". The
        /// ^\d+:\d+$ pattern rejects negative numbers, so a saved location with a negative
        /// coordinate is not applied.
        /// </summary>
        private void getSettings()
        {
            IniFile ini = new IniFile("Settings.ini");

            string tmpcomm = ini.Read("ComPortName");
            string tmpport = ini.Read("NetworkPortNumber");
            string tmpaudiosrc = ini.Read("AudioSource");
            string tmprecon = ini.Read("RemoteControl");
            string tmplisten = ini.Read("Listen");
            string tmppmintray = ini.Read("MinToTray");
            string tmppauto = ini.Read("AutoStart");
            string tmpcompress = ini.Read("CompressAudio");
            string tmpfont = ini.Read("Font");
            string tmplogging = ini.Read("Logging");
            string tmpappend = ini.Read("AppendDate");
            string tmpbase = ini.Read("BaseName");
            string tmpfolder = ini.Read("Folder");
            string tmpsave = ini.Read("SaveLogs");
            string tmpsize = ini.Read("WindowSize");
            string tmploc = ini.Read("WindowLocation");
            string tmpCallLogLim = ini.Read("CallLogLimit");

            if (tmpbase != "") { BaseName = tmpbase; }
            if (tmpfolder != "") { FolderName = tmpfolder; }
            if (tmplogging != "") { LoggingEnabled = Convert.ToBoolean(tmplogging); }
            if (tmpsave != "") { islogging = Convert.ToBoolean(tmpsave); }
            if (tmpappend != "") { AppendDate = Convert.ToBoolean(tmpappend); }

            if (tmpcomm != "") { ComPortName = tmpcomm; }
            if (tmpport != "") { NetworkPortNumber = Convert.ToInt32(tmpport); }
            if (tmpCallLogLim != "") { CallLogLimit = Convert.ToInt32(tmpCallLogLim); }
            if (tmpaudiosrc != "") { AudioSource = tmpaudiosrc; }
            if (tmprecon != "") { RemoteControllable = Convert.ToBoolean(tmprecon); }
            if (tmplisten != "") { ListenToAudio = Convert.ToBoolean(tmplisten); }
            if (tmppmintray != "") { MinToTray = Convert.ToBoolean(tmppmintray); }
            if (tmppauto != "") { AutoStart = Convert.ToBoolean(tmppauto); }
            if (tmpcompress != "") { CompressAudio = Convert.ToBoolean(tmpcompress); }
            if (tmpfont != "") { fontBox = tmpfont; }

            string searchstr = "";
            for (int x = 0; x < TotalCallCols; x++)
            {
                searchstr = ini.Read("Col" + x.ToString());
                if (searchstr != "")
                {
                    ColData[x] = searchstr;
                }
            }

            for (int x = 0; x < TotalCallCols; x++)
            {
                if (ColData[x] != null && Regex.IsMatch(ColData[x], @"^\d+:\d+$"))
                {
                    string[] vals = ColData[x].Split(':');
                    CallLogView.Columns[x].Width = Convert.ToInt16(vals[1]);
                    // Display indexes of 13 or more are ignored, while the width is still applied.
                    if (Convert.ToInt16(vals[0]) < TotalCallCols)
                    {
                        CallLogView.Columns[x].DisplayIndex = Convert.ToInt16(vals[0]);
                    }
                }
            }

            if (tmploc != "" && Regex.IsMatch(tmploc, @"^\d+:\d+$"))
            {
                string[] vals = tmploc.Split(':');
                // Without a manual start position, Windows ignores the Location set before the
                // form is shown.
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Convert.ToInt16(vals[0]), Convert.ToInt16(vals[1]));
            }

            if (tmpsize != "" && Regex.IsMatch(tmpsize, @"^\d+:\d+$"))
            {
                string[] vals = tmpsize.Split(':');
                Size = new Size(Convert.ToInt16(vals[0]), Convert.ToInt16(vals[1]));
            }


        }

        /// <summary>
        /// Writes the same keys getSettings reads. It reads control sizes and positions, so calls
        /// from other threads go through CallSaveSettings.
        /// </summary>
        private void saveSettings()
        {
            IniFile ini = new IniFile("Settings.ini");
            ini.Write("ComPortName", ComPortName);
            ini.Write("NetworkPortNumber", NetworkPortNumber.ToString());
            ini.Write("AudioSource", AudioSource);
            ini.Write("RemoteControl", RemoteControllable.ToString());
            ini.Write("Listen", ListenToAudio.ToString());
            ini.Write("MinToTray", MinToTray.ToString());
            ini.Write("AutoStart", AutoStart.ToString());
            ini.Write("CompressAudio", CompressAudio.ToString());
            ini.Write("Font", fontBox);
            ini.Write("Logging", LoggingEnabled.ToString());
            ini.Write("SaveLogs", islogging.ToString());
            ini.Write("AppendDate", AppendDate.ToString());
            ini.Write("BaseName", BaseName);
            ini.Write("Folder", FolderName);
            ini.Write("WindowSize", Size.Width.ToString() + ":" + Size.Height.ToString());
            ini.Write("WindowLocation", Location.X.ToString() + ":" + Location.Y.ToString());
            ini.Write("CallLogLimit", CallLogLimit.ToString());

            // Each column is stored as "DisplayIndex:Width"; for example, column 5 shown third at
            // 99 px becomes Col5 = "2:99".
            for (int x = 0; x < CallLogView.Columns.Count; x++)
            {
                int w = CallLogView.Columns[x].Width;
                int d = CallLogView.Columns[x].DisplayIndex;
                ini.Write("Col" + x, d.ToString() + ":" + w.ToString());
            }
        }


        private bool checkSettings()
        {
            int port = 0;
            if (AudioSrcList.SelectedIndex == -1)
            {
                MessageBox.Show("Please select an audio input device.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A failed parse leaves port at 0, for example for empty text, which the range check
            // then rejects.
            int.TryParse(PortNumber.Text, out port);
            if (port < 1 || port > 65535)
            {
                MessageBox.Show("Invalid network port number", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            NetworkPortNumber = port;

            if (ComPortList.SelectedIndex == -1)
            {
                MessageBox.Show("Please select the COM port attached to your scanner.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the old ListenToAudio value to choose start or stop before storing the new one.
        /// While audio is not running only the flag changes, and InitiateAudio starts listening
        /// later if it is set.
        /// </summary>
        private void ListenChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (AudioActive)
            {
                if (ListenToAudio)
                {
                    StopListening();
                }
                else
                {
                    StartListening();
                }
            }

            ListenToAudio = ListenChkBox.Checked;
        }

        /// <summary>
        /// Static so the reader thread can call it. Each step checks before acting, so repeated
        /// calls do nothing further; the disconnect is logged once, through SetConLogDelegate.
        /// </summary>
        private static void resetNetworking()
        {
            if (connected)
            {
                connected = false;
                SetConLogDelegate("Client Disconnected" + Environment.NewLine);
            }

            if (readSvc != null)
            {
                // the read service resets from its own catch: it ends by itself, after the stream is closed
                if (readSvc != Thread.CurrentThread)
                {
                    readSvc.Abort();
                }
                readSvc = null;
            }

            if (NetStream != null)
            {
                NetStream.Close();
                NetStream = null;
            }
        }

        /// <summary>
        /// Prepares LCDLines for the local box: certain byte values are rewritten to codes that the
        /// LCD font draws, and flag bytes 96 to 98 place icon codes in the first row before the six
        /// rows are joined.
        /// </summary>
        private void updateLCDtext(byte[] lcdlines)
        {
            replace(lcdlines, 137, 202); //modem
            replace(lcdlines, 139, 204); //sss
            replace(lcdlines, 1, 205); // dash top
            replace(lcdlines, 8, 212);  //micA
            replace(lcdlines, 9, 213); //micB
            replace(lcdlines, 147, 214);
            replace(lcdlines, 148, 215);
            replace(lcdlines, 149, 216);

            replace(lcdlines, 152, 214); // panda

            // Bit 3 of byte 96 puts 'S' in column 0.
            if (((lcdlines[96] & 0x08) >> 3) == 1)
            {
                lcdlines[0] = Convert.ToByte('S');
            }

            // The low three bits of byte 96 fill columns 1 to 3. Value 5 fills all three, 4 and 3
            // fill two (210 or 209 in column 2), and 2 and 1 fill only column 1 (208 or 207).
            switch (lcdlines[96] & 0x7)
            {
                case 5:
                    lcdlines[3] = 211;
                    lcdlines[2] = 210;
                    lcdlines[1] = 208;
                    break;
                case 4:
                    lcdlines[2] = 210;
                    lcdlines[1] = 208;
                    break;
                case 3:
                    lcdlines[2] = 209;
                    lcdlines[1] = 208;
                    break;
                case 2:
                    lcdlines[1] = 208;
                    break;
                case 1:
                    lcdlines[1] = 207;
                    break;
                default:
                    break;
            }

            if (((lcdlines[98] & 0x08) >> 3) == 1)
            {
                lcdlines[4] = 200; // clock 2
            }

            if (((lcdlines[98] & 0x10) >> 4) == 1)
            {
                lcdlines[5] = 205; // antena 11
            }

            if (((lcdlines[98] & 0x40) >> 6) == 1)
            {
                lcdlines[5] = 254; // antena 11
            }

            if (((lcdlines[97] & 0x08) >> 3) == 1)
            {
                lcdlines[5] = 205; // antena 8
            }

            if (((lcdlines[97] & 0x02) >> 1) == 1)
            {
                lcdlines[6] = Convert.ToByte('G');
            }

            if (((lcdlines[97] & 0x04) >> 2) == 1)
            {
                lcdlines[7] = Convert.ToByte('A');
            }


            // Counts columns row 0 gives up. A two-column symbol at column 9 sets it to 2, which
            // moves later icons two columns left and trims row 0 to 14 characters; one more icon
            // makes 13. Example: byte 98 low bits 3 and byte 96 bit 4 give column 9 = 193, column
            // 12 = 206, and a 13-character row 0.
            int specialsymcount = 0;

            if (((lcdlines[98] & 0x20) >> 5) == 1)
            {
                lcdlines[9] = 217; // clock 2
                specialsymcount = 2;
            }

            // Any nonzero value in the low three bits of byte 98 overwrites the bit-5 symbol at
            // column 9.
            switch (lcdlines[98] & 0x7)
            {
                case 1:
                    lcdlines[9] = 195;
                    specialsymcount = 2;
                    break;
                case 2:
                    lcdlines[9] = 196;
                    specialsymcount = 2;
                    break;
                case 3:
                    lcdlines[9] = 193;
                    specialsymcount = 2;
                    break;
                case 4:
                    lcdlines[9] = 192;
                    specialsymcount = 2;
                    break;
                case 5:
                    lcdlines[9] = 194;
                    specialsymcount = 2;
                    break;
                case 6:
                    lcdlines[9] = 198;
                    specialsymcount = 2;
                    break;
                case 7:
                    lcdlines[9] = 197;
                    specialsymcount = 2;
                    break;
                default:
                    break;
            }

            if (((lcdlines[97] & 0x40) >> 6) == 1)
            {
                lcdlines[13 - specialsymcount] = 214;
            }
            else if (((lcdlines[97] & 0x80) >> 7) == 1)
            {
                lcdlines[13 - specialsymcount] = 215;
            }

            if (((lcdlines[96] & 0x10) >> 4) == 1)
            {
                lcdlines[14 - specialsymcount] = 206; // phone
                specialsymcount++;
            }
            else if (((lcdlines[96] & 0x40) >> 6) == 1)
            {
                lcdlines[14 - specialsymcount] = 203; // antena 11
                specialsymcount++;
            }
            else if (((lcdlines[96] & 0x20) >> 5) == 1)
            {
                lcdlines[14 - specialsymcount] = 201; // triangle10
                specialsymcount++;
            }
            else if (((lcdlines[97] & 0x01) == 0x01))
            {
                lcdlines[14 - specialsymcount] = 199; // dash
                specialsymcount++;
            }


            // On .NET Framework, Encoding.Default is the system ANSI code page, so codes above 127
            // become whatever characters that page maps, and the LCD font then draws them.
            string l0 = Encoding.Default.GetString(lcdlines, 0, 16 - specialsymcount) + Environment.NewLine;
            string l1 = Encoding.Default.GetString(lcdlines, 16, 16) + Environment.NewLine;
            string l2 = Encoding.Default.GetString(lcdlines, 32, 16) + Environment.NewLine;
            string l3 = Encoding.Default.GetString(lcdlines, 48, 16) + Environment.NewLine;
            string l4 = Encoding.Default.GetString(lcdlines, 64, 16) + Environment.NewLine;
            string l5 = Encoding.Default.GetString(lcdlines, 80, 16);

            SetText(l0 + l1 + l2 + l3 + l4 + l5);
        }

        /// <summary>
        /// Adds a call to the top of the list and, when file logging is on, writes a CSV row. Calls
        /// from other threads re-run on the UI thread through Invoke. It returns while closing, so
        /// nothing is invoked on a closing form.
        /// </summary>
        private void AddCallLog(CallPacket item)
        {

            if (isClosing)
            {
                return;
            }

            // don't log the control channel
            if (item.vfreq == 0)
            {
                return;
            }

            if (LCDBox.InvokeRequired)
            {
                AddCallLogCallback d = new AddCallLogCallback(AddCallLog);
                this.Invoke(d, new object[] { item });
                return;
            }

            // Thirteen strings in the same order as the CallLogView columns.
            ListViewItem itm = new ListViewItem(new string[] { item.calltime().ToString("HH:mm:ss"), item.recStr(),
                item.vfreq.ToString("0.000000"), item.atag, item.sys, item.site, item.tgrpInfo, item.tgrp.ToString(),
                item.radioID.ToString(),item.tsysStr(), item.other, item.sqmodeStr(), item.sqvalStr(false)});
            CallLogView.Items.Insert(0, itm);

            // Rows beyond the limit are removed from the bottom, where the oldest calls sit.
            if (CallLogLimit > 0)
            {
                while (CallLogView.Items.Count > CallLogLimit)
                {
                    CallLogView.Items.RemoveAt(CallLogView.Items.Count - 1);
                }
            }

            if (islogging && CsvFile != null)
            {
                string curdate = DateTime.Now.ToString("yyyyMMdd");
                // With dated files, a change of date closes the current file and OpenCsv opens one
                // named for today, so a run across midnight splits into daily files.
                if (AppendDate && (curdate != CurFileDate))
                {
                    CsvFile.Close();
                    CsvFile = null;
                    OpenCsv();
                }
                // Twenty fields in the same order as the header row OpenCsv writes.
                CsvRow row = new CsvRow();
                row.Add(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                row.Add(item.calltime().ToString("MM/dd/yyyy HH:mm:ss"));
                row.Add(CallPacket.Quote(item.recStr()));
                row.Add(item.vfreq.ToString("0.000000"));
                row.Add(item.cfreq.ToString("0.000000"));
                row.Add(CallPacket.Quote(item.atag));
                row.Add(CallPacket.Quote(item.sys));
                row.Add(CallPacket.Quote(item.tgrpInfo));
                row.Add(item.tgrp.ToString());
                row.Add(item.tgrp2.ToString());
                row.Add(item.radioID.ToString());
                row.Add(item.radioID2.ToString());
                row.Add(CallPacket.Quote(item.site));
                row.Add(item.tsysStr());
                row.Add(CallPacket.Quote(item.other));
                row.Add(item.objid.ToString());
                row.Add(item.sqmode.ToString());
                row.Add(item.sqval.ToString());
                row.Add(CallPacket.Quote(item.sqmodeStr()));
                row.Add(item.sqvalStr(true));
                CsvFile.WriteRow(row);
            }
        }

        private delegate void AddCallLogCallback(CallPacket item);

        private delegate void SetLCDCallback(string text);

        /// <summary>
        /// Invoke waits for the UI thread, so the serial or network thread that calls this blocks
        /// until the text is set.
        /// </summary>
        private void SetText(string text)
        {

            if (isClosing)
            {
                return;
            }

            if (LCDBox.InvokeRequired)
            {
                SetLCDCallback d = new SetLCDCallback(SetText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                LCDBox.Text = text;
                LCDBox.Invalidate();
            }
        }

        private delegate void ClearLEDCallback();

        private void ClearLED()
        {

            if (isClosing)
            {
                return;
            }

            if (LCDBox.InvokeRequired)
            {
                ClearLEDCallback d = new ClearLEDCallback(ClearLED);
                this.Invoke(d);
            }
            else
            {
                LED.BackColor = Color.Black;
                LED.Invalidate();
            }
        }

        private delegate void SetStatusCallback(ScannerPacket pkt);

        /// <summary>
        /// Shows the status on the form: LED color from the three color bytes, frequency divided by
        /// one million, and rxmode 0, 1 and 2 as AM, FM and NFM, with any other value blank.
        /// </summary>
        private void SetStatus(ScannerPacket pkt)
        {

            if (isClosing)
            {
                return;
            }

            if (LCDBox.InvokeRequired)
            {
                SetStatusCallback d = new SetStatusCallback(SetStatus);
                this.Invoke(d, new object[] { pkt });
            }
            else
            {
                LED.BackColor = Color.FromArgb(pkt.Red, pkt.Green, pkt.Blue);
                LED.Invalidate();

                tFreq.Text = (pkt.freq / 1000000f).ToString("000.000000");
                tFreq.Invalidate();
                tRSSI.Text = pkt.RssiLevel.ToString();
                tRSSI.Invalidate();
                tZero.Text = pkt.ZeroMatic.ToString();
                tZero.Invalidate();

                switch (pkt.rxmode)
                {
                    case 0:
                        tRx.Text = "AM";
                        break;
                    case 1:
                        tRx.Text = "FM";
                        break;
                    case 2:
                        tRx.Text = "NFM";
                        break;
                    default:
                        tRx.Text = "";
                        break;
                }
                tRx.Invalidate();

                if (pkt.UnmutedState)
                {
                    tMute.Text = "UnMute";
                }
                else
                {
                    tMute.Text = "Mute";
                }
                tMute.Invalidate();

                tBatt.Text = Convert.ToString(pkt.BattLevel);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            tConnLog.Text = "";
            tConnLog.Invalidate();
        }

        private delegate void SetConLogCallback(string text);

        /// <summary>
        /// Prefixes each line with the local time; called through Invoke from the listener, reader
        /// and stop paths.
        /// </summary>
        private void SetConLog(string text)
        {

            if (isClosing)
            {
                return;
            }

            if (tConnLog.InvokeRequired)
            {
                SetConLogCallback d = new SetConLogCallback(SetConLog);
                this.Invoke(d, new object[] { text });
            }
            else
            {

                tConnLog.AppendText(DateTime.Now.ToString("MM/dd/yy HH:mm:ss : ") + text);
                tConnLog.Invalidate();
            }
        }

        /// <summary>
        /// Stops three bytes before the end, so for the 99-byte LCD buffer the flag bytes 96 to 98
        /// are never rewritten.
        /// </summary>
        public void replace(byte[] bytes, byte src, byte target)
        {
            for (int k = 0; k < bytes.Length - 3; k++)
            {
                if (bytes[k] == src)
                {
                    bytes[k] = target;
                }
            }
        }

        private delegate void SwapButtonsCallback(bool running);

        /// <summary>
        /// Running locks the port, device, network port and compression settings and enables the
        /// scanner keypad; stopped does the reverse.
        /// </summary>
        private void SwapButtons(bool running)
        {

            if (isClosing)
            {
                return;
            }

            if (LCDBox.InvokeRequired)
            {
                SwapButtonsCallback d = new SwapButtonsCallback(SwapButtons);
                this.Invoke(d, new object[] { running });
            }
            else
            {
                if (running)
                {
                    btnStop.Visible = true;
                    btnStart.Visible = false;
                    PortNumber.Enabled = false;
                    AudioSrcList.Enabled = false;
                    ComPortList.Enabled = false;
                    CompressAudioChkBox.Enabled = false;

                    btn0.Enabled = true;
                    btn1.Enabled = true;
                    btn2.Enabled = true;
                    btn3.Enabled = true;
                    btn4.Enabled = true;
                    btn5.Enabled = true;
                    btn6.Enabled = true;
                    btn7.Enabled = true;
                    btn8.Enabled = true;
                    btn9.Enabled = true;

                    btnAtt.Enabled = true;
                    btnCCW.Enabled = true;
                    btnCW.Enabled = true;
                    btnDot.Enabled = true;
                    btnDown.Enabled = true;
                    btnFn.Enabled = true;
                    btnLeft.Enabled = true;
                    btnMenu.Enabled = true;

                    btnPri.Enabled = true;
                    btnPush.Enabled = true;
                    btnRight.Enabled = true;
                    btnSelect.Enabled = true;
                    btnSkip.Enabled = true;

                    btnUp.Enabled = true;
                    btnWx.Enabled = true;
                    btnPower.Enabled = true;
                }
                else
                {
                    btnStop.Visible = false;
                    btnStart.Visible = true;
                    PortNumber.Enabled = true;
                    AudioSrcList.Enabled = true;
                    ComPortList.Enabled = true;
                    CompressAudioChkBox.Enabled = true;

                    btn0.Enabled = false;
                    btn1.Enabled = false;
                    btn2.Enabled = false;
                    btn3.Enabled = false;
                    btn4.Enabled = false;
                    btn5.Enabled = false;
                    btn6.Enabled = false;
                    btn7.Enabled = false;
                    btn8.Enabled = false;
                    btn9.Enabled = false;

                    btnAtt.Enabled = false;
                    btnCCW.Enabled = false;
                    btnCW.Enabled = false;
                    btnDot.Enabled = false;
                    btnDown.Enabled = false;
                    btnFn.Enabled = false;
                    btnLeft.Enabled = false;
                    btnMenu.Enabled = false;

                    btnPri.Enabled = false;
                    btnPush.Enabled = false;
                    btnRight.Enabled = false;
                    btnSelect.Enabled = false;
                    btnSkip.Enabled = false;

                    btnUp.Enabled = false;
                    btnWx.Enabled = false;

                    btnPower.Enabled = false;
                }
            }
        }

        private void ClearBuff(byte[] data)
        {
            for (int x = 0; x < data.Length; x++)
            {
                data[x] = 0;
            }
        }

        /// <summary>
        /// Each keypad button sends a fixed scanner key code through ProcessKeyPress, the same path
        /// a client 'k' command takes.
        /// </summary>
        private void btn1_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(29);
        }

        private void btn2_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(22);
        }

        private void btn3_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(30);
        }

        private void btn4_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(23);
        }

        private void btn5_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(31);
        }

        private void btn6_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(24);
        }

        private void btn7_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(32);
        }

        private void btn8_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(25);
        }

        private void btn9_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(33);
        }

        private void btn0_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(26);
        }

        private void btnDot_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(19);
        }

        private void btnFn_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(12);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(08);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(10);
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(16);
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(02);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(09);
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(17);
        }

        private void btnWx_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(03);
        }

        private void btnAtt_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(15);
        }

        private void btnPri_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(05);
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(01);
        }

        private void btnCCW_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(41);
        }

        private void btnPush_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(42);
        }

        private void btnCW_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(40);
        }

        private void btnPower_Click(object sender, EventArgs e)
        {
            ProcessKeyPress(43);
        }

        /// <summary>
        /// Opens a second capture on the same device with 25 ms buffers, feeds it into a
        /// BufferedWaveProvider, and plays that through WaveOut at 100 ms latency. It returns if
        /// listening is already on. WaveIn(this.Handle) delivers its callbacks through the form's
        /// window messages.
        /// </summary>
        private void StartListening()
        {
            if (listensourceStream != null)
            {
                return;
            }

            listensourceStream = new WaveIn(this.Handle);
            listensourceStream.DeviceNumber = curAudioDev;
            listensourceStream.BufferMilliseconds = 25;
            listensourceStream.RecordingStopped += new EventHandler<StoppedEventArgs>(listensourceStream_RecordingStopped);
            listensourceStream.DataAvailable += new EventHandler<WaveInEventArgs>(waveIn_DataAvailable);
            ListenProvider = new BufferedWaveProvider(listensourceStream.WaveFormat);
            waveOut = new WaveOut();
            waveOut.DesiredLatency = 100;
            waveOut.Init(ListenProvider);
            waveOut.PlaybackStopped += new EventHandler<StoppedEventArgs>(wavePlayer_PlaybackStopped);
            listensourceStream.StartRecording();
            waveOut.Play();
        }

        private WaveIn sourceStream = null;
        private WaveIn listensourceStream = null;
        private BufferedWaveProvider ListenProvider = null;
        private WaveOut waveOut = null;
        private Boolean ListenToAudio = false;

        private void waveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            if (ListenProvider != null)
            {
                ListenProvider.AddSamples(e.Buffer, 0, e.BytesRecorded);
            }
        }

        /// <summary>
        /// Only stops recording; the RecordingStopped and PlaybackStopped handlers finish the
        /// teardown.
        /// </summary>
        private void StopListening()
        {
            if (listensourceStream != null)
            {
                listensourceStream.StopRecording();
            }
        }

        /// <summary>
        /// Stops playback and frees the capture; clearing listensourceStream lets StartListening
        /// run again.
        /// </summary>
        private void listensourceStream_RecordingStopped(object sender, StoppedEventArgs e)
        {
            if (waveOut != null)
            {
                waveOut.Stop();
            }

            if (listensourceStream != null)
            {
                listensourceStream.Dispose();
                listensourceStream = null;
            }
            ListenProvider = null;
        }

        /// <summary>
        /// Disposes the player after playback ends, and stops the capture too if it is still
        /// running.
        /// </summary>
        private void wavePlayer_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            if (listensourceStream != null)
            {
                listensourceStream.StopRecording();
            }

            if (waveOut != null)
            {
                waveOut.Dispose();
                waveOut = null;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutWindow about = new AboutWindow();
            about.ShowDialog();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Hides to the tray only when MinToTray is set; double-clicking the icon restores the
        /// window.
        /// </summary>
        private void MainTRXForm_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (MinToTray)
                {
                    this.Hide();
                    // The text is reset before UpdateNotifyIcon appends the state, so it does not
                    // grow on every minimize.
                    notifyIcon1.Text = "TRX Android Server - ";
                    UpdateNotifyIcon();
                    notifyIcon1.Visible = true;
                }
            }
        }

        private void UpdateNotifyIcon()
        {
            if (isactive)
            {
                notifyIcon1.Text += "Running";
            }
            else
            {
                notifyIcon1.Text += "OFFLINE";
            }
        }

        private void chkMinToTray_CheckedChanged(object sender, EventArgs e)
        {
            MinToTray = MinToTrayChkBox.Checked;
        }

        private void AutoStartChkBox_CheckedChanged(object sender, EventArgs e)
        {
            AutoStart = AutoStartChkBox.Checked;
        }

        private void RemoteControl_CheckedChanged(object sender, EventArgs e)
        {
            RemoteControllable = RemoteControl.Checked;
        }

        private void ComppressAudioChkBox_CheckedChanged(object sender, EventArgs e)
        {
            CompressAudio = CompressAudioChkBox.Checked;
        }

        private void ClearCallsBtn_Click(object sender, EventArgs e)
        {
            CallLogView.Items.Clear();
        }

        /// <summary>
        /// Applies the font even when no selection change fired; a name that is not listed falls to
        /// the Regular branch.
        /// </summary>
        private void MainTRXForm_Load(object sender, EventArgs e)
        {
            LCDFontBox_SelectedIndexChanged(null, null);
        }

        public static PrivateFontCollection private_fonts = new PrivateFontCollection();

        /// <summary>
        /// AllocFont assigns a new Font first, then the switch assigns the shared static font for
        /// the same name, so the box ends on the shared instance.
        /// </summary>
        private void LCDFontBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            fontBox = LCDFontBox.GetItemText(LCDFontBox.SelectedItem);

            AllocFont(LCDBox);
            switch (fontBox)
            {
                case "Regular":
                    LCDBox.Font = fontR;
                    break;
                case "Bold":
                    LCDBox.Font = fontB;
                    break;
                case "Light":
                    LCDBox.Font = fontL;
                    break;
                default:
                    LCDBox.Font = fontR;
                    break;
            }
        }

        [DllImport("gdi32.dll")]
        static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

        /// <summary>
        /// For each of the three embedded fonts, copies the bytes to unmanaged memory, registers
        /// them with GDI and adds them to a private collection, then keeps the first family and a
        /// 14.5-point font. It must run before any font selection, which is why the constructor
        /// calls it first.
        /// </summary>
        public static void LoadFont()
        {
            byte[] fontData = Resources.ScannerFontBold;
            uint dataLength = (uint)Resources.ScannerFontBold.Length;
            IntPtr ptrData = Marshal.AllocCoTaskMem((int)dataLength);
            Marshal.Copy(fontData, 0, ptrData, (int)dataLength);
            uint cFonts = 0;
            AddFontMemResourceEx(ptrData, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            pfc = new PrivateFontCollection();
            pfc.AddMemoryFont(ptrData, (int)dataLength);
            ffB = pfc.Families[0];
            fontB = new Font(ffB, 14.5F, FontStyle.Bold);

            //hello and goodbye
            fontData = Resources.ScannerFont;
            dataLength = (uint)Resources.ScannerFont.Length;
            ptrData = Marshal.AllocCoTaskMem((int)dataLength);
            Marshal.Copy(fontData, 0, ptrData, (int)dataLength);
            cFonts = 0;
            AddFontMemResourceEx(ptrData, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            pfc2 = new PrivateFontCollection();
            pfc2.AddMemoryFont(ptrData, (int)dataLength);
            ffR = pfc2.Families[0];
            fontR = new Font(ffR, 14.5F);

            //hello and goodbye
            fontData = Resources.ScannerFontLt;
            dataLength = (uint)Resources.ScannerFontLt.Length;
            ptrData = Marshal.AllocCoTaskMem((int)dataLength);
            Marshal.Copy(fontData, 0, ptrData, (int)dataLength);
            cFonts = 0;
            AddFontMemResourceEx(ptrData, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            pfc3 = new PrivateFontCollection();
            pfc3.AddMemoryFont(ptrData, (int)dataLength);
            ffL = pfc3.Families[0];
            fontL = new Font(ffL, 14.5F);
        }
        // a private font collection reads its fonts from the memory given to it for as long as it lives
        static PrivateFontCollection pfc;
        static PrivateFontCollection pfc2;
        static PrivateFontCollection pfc3;
        static FontFamily ffR;
        static FontFamily ffB;
        static FontFamily ffL;

        static Font fontR;
        static Font fontB;
        static Font fontL;

        /// <summary>
        /// While running, checking opens the CSV and unchecking closes it. Config Logging stays
        /// disabled while a file is open, so the folder and name cannot change under an open file.
        /// </summary>
        private void LogChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (LogChkBox.Checked)
            {
                islogging = true;

                if (isactive && CsvFile == null)
                {
                    btnConfigLogging.Enabled = false;
                    OpenCsv();
                }
            }
            else
            {
                islogging = false;
                if (isactive && CsvFile != null)
                {
                    btnConfigLogging.Enabled = true;
                    CsvFile.Close();
                    CsvFile.Dispose();
                    CsvFile = null;
                }
            }
        }

        /// <summary>
        /// Stops itself so it fires once per missed reply, and does nothing when a stop is already
        /// under way.
        /// </summary>
        private void ComPortTimeout_tick(object sender, EventArgs e)
        {
            ComPortTimeout.Stop();
            if (KillThreads)
            {
                return;
            }

            if (isDebuging)
            {
                Console.WriteLine("Serial communications are just sitting there,  wrong com port?");
            }
            btnStop_Click(null, null);
            MessageBox.Show("There was a problem communicating with the scanner." + Environment.NewLine + "Please check the serial port and try again.", "TRX Android Server Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// New values are applied only when both folder and base name are non-blank; saveSettings
        /// then stores them along with the current window and column layout.
        /// </summary>
        private void btnConfigLogging_Click(object sender, EventArgs e)
        {
            using (LogSettingsForm f2 = new LogSettingsForm())
            {
                f2.BaseName = BaseName;
                f2.LogFolder = FolderName;
                f2.AppendDate = AppendDate;
                f2.LogLimit = CallLogLimit;
                if (f2.ShowDialog() == DialogResult.OK)
                {
                    if (!String.IsNullOrWhiteSpace(f2.LogFolder) && !String.IsNullOrWhiteSpace(f2.BaseName))
                    {
                        BaseName = f2.BaseName;
                        FolderName = f2.LogFolder;
                        AppendDate = f2.AppendDate;
                        CallLogLimit = f2.LogLimit;
                        // save the call log size column size etc
                        saveSettings();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Controls whether call info is requested at all. Turning it off leaves islogging and any
        /// open CSV as they are, but ProcessStatusUpdate then requests no call info, so no new rows
        /// arrive.
        /// </summary>
        private void EnableLogChk_CheckedChanged(object sender, EventArgs e)
        {
            if (EnableLogChk.Checked)
            {
                LoggingEnabled = true;
                LogChkBox.Enabled = true;
                CallLogView.Enabled = true;
                if (islogging && isactive)
                {
                    btnConfigLogging.Enabled = false;
                    return;
                }
                else
                {
                    btnConfigLogging.Enabled = true;
                }
            }
            else
            {
                LoggingEnabled = false;
                LogChkBox.Enabled = false;
                CallLogView.Enabled = false;
                btnConfigLogging.Enabled = false;
            }
        }

        /// <summary>
        /// Fires every 500 ms while running and starts each LCD, status and call-info exchange.
        /// </summary>
        private void UpdateDataTimer_Tick(object sender, EventArgs e)
        {
            ReqLCDFromScanner();
        }

        /// <summary>
        /// Blocks typed characters other than digits and control keys such as backspace;
        /// checkSettings still checks the range on start.
        /// </summary>
        private void PortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void AllocFont(Control c)
        {
            switch (fontBox)
            {
                case "Regular":
                    c.Font = new Font(ffR, 14.5F);
                    break;
                case "Bold":
                    c.Font = new Font(ffB, 14.5F, FontStyle.Bold);
                    break;
                case "Light":
                    c.Font = new Font(ffL, 14.5F);
                    break;
                default:
                    c.Font = new Font(ffR, 14.5F);
                    break;
            }
        }

        private delegate void CallSaveSettingsCallback();
        /// <summary>
        /// Re-runs on the UI thread, because btnStop_Click can reach it from serial or listener
        /// threads and saveSettings reads control state; it is skipped while closing.
        /// </summary>
        private void CallSaveSettings()
        {
            if (!isClosing)
            {
                if(this.InvokeRequired)
                {
                    CallSaveSettingsCallback d = new CallSaveSettingsCallback(CallSaveSettings);
                    this.Invoke(d);
                }
                else
                {
                    saveSettings();
                }
            }
        }
        #region CSVLogger Stuffs
        /// <summary>
        /// Opens Folder/BaseName.CSV, or Folder/BaseName-yyyyMMdd.CSV when AppendDate is set, and
        /// records that date for rollover. The header row is written only when the file did not
        /// exist before opening. Nothing happens when a file is already open.
        /// </summary>
        private void OpenCsv()
        {
            if (CsvFile != null)
            {
                return;
            }
            string babylog = Path.Combine(FolderName, BaseName);

            if (AppendDate)
            {
                babylog += "-" + DateTime.Now.ToString("yyyyMMdd");
                CurFileDate = DateTime.Now.ToString("yyyyMMdd");
            }
            babylog += ".CSV";

            bool needtitles = false;
            if (!File.Exists(babylog))
            {
                needtitles = true;
            }
            try
            {
                CsvFile = new CsvFileWriter(babylog, true);
                if (needtitles)
                {
                    CsvRow titles = new CsvRow();
                    titles.Add("PC Datetime");
                    titles.Add("Scanner Datetime");
                    titles.Add("Call Type");
                    titles.Add("Frequency");
                    titles.Add("Control Freq");
                    titles.Add("Alpha Tag");
                    titles.Add("System");
                    titles.Add("TGID/Freq Info");
                    titles.Add("TGID");
                    titles.Add("TGID 2");
                    titles.Add("Radio ID");
                    titles.Add("Radio ID 2");
                    titles.Add("Site");
                    titles.Add("System Type");
                    titles.Add("Other");
                    titles.Add("Object ID");
                    titles.Add("Sq Raw Mode");
                    titles.Add("Sq Raw Val");
                    titles.Add("Sq Mode");
                    titles.Add("Sq Val");
                    CsvFile.WriteRow(titles);
                }
            }
            catch (Exception ex)
            {
                if (isDebuging)
                {
                    Console.WriteLine("CSV open failed " + ex.Message);
                }
                // Unchecking the box raises LogChkBox_CheckedChanged, which, with CsvFile null,
                // only clears islogging.
                MessageBox.Show("There was a problem opening the CSV file for writing." + "\n"
                    + "Please check the validity of your folder and file names." + "\n"
                    + "The file may be open by another process" + "\n"
                    + "File logging has been Disabled."
                    , "TRX Android Server Error!",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                CsvFile = null;
                islogging = false;
                LogChkBox.Checked = false;
                btnConfigLogging.Enabled = true;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Disposes the components container, which holds the serial port, the two timers and the
        /// tray icon created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form. The order of the CallLogView columns is the order AddCallLog fills and
        /// settings index as Col0 to Col12, and the two timers get their 2500 ms and 500 ms
        /// intervals here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainTRXForm));
            this.PortNumber = new TextBox();
            this.label1 = new Label();
            this.btnStop = new Button();
            this.serialPort1 = new SerialPort(this.components);
            this.btnStart = new Button();
            this.AudioSrcList = new ComboBox();
            this.label2 = new Label();
            this.ComPortList = new ComboBox();
            this.label3 = new Label();
            this.ListenChkBox = new CheckBox();
            this.RemoteControl = new CheckBox();
            this.LED = new Panel();
            this.richTextBox1 = new RichTextBox();
            this.tRSSI = new TextBox();
            this.label4 = new Label();
            this.tFreq = new TextBox();
            this.tRx = new TextBox();
            this.label5 = new Label();
            this.tZero = new TextBox();
            this.label6 = new Label();
            this.tMute = new TextBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.tBatt = new TextBox();
            this.tConnLog = new TextBox();
            this.label9 = new Label();
            this.btnClear = new Button();
            this.LCDBox = new RichTextBox();
            this.btnLeft = new Button();
            this.btnRight = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.btnMenu = new Button();
            this.btnWx = new Button();
            this.btnAtt = new Button();
            this.btnPri = new Button();
            this.btnSkip = new Button();
            this.btnSelect = new Button();
            this.btn1 = new Button();
            this.btn4 = new Button();
            this.btn7 = new Button();
            this.btnDot = new Button();
            this.btn2 = new Button();
            this.btn5 = new Button();
            this.btn8 = new Button();
            this.btn0 = new Button();
            this.btn3 = new Button();
            this.btn6 = new Button();
            this.btn9 = new Button();
            this.btnFn = new Button();
            this.btnCCW = new Button();
            this.btnCW = new Button();
            this.btnPush = new Button();
            this.menuStrip1 = new MenuStrip();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.MinToTrayChkBox = new CheckBox();
            this.AutoStartChkBox = new CheckBox();
            this.CompressAudioChkBox = new CheckBox();
            this.LCDFontBox = new ComboBox();
            this.label10 = new Label();
            this.LogChkBox = new CheckBox();
            this.CallLogView = new ListView();
            this.TimeCol = new ColumnHeader();
            this.TypeCol = new ColumnHeader();
            this.FrequencyCol = new ColumnHeader();
            this.AlphatagCol = new ColumnHeader();
            this.SystemCol = new ColumnHeader();
            this.SiteCol = new ColumnHeader();
            this.TGIDINFOCol = new ColumnHeader();
            this.TGIDDECCol = new ColumnHeader();
            this.RadioIdCol = new ColumnHeader();
            this.TsysTypeCol = new ColumnHeader();
            this.OtherCol = new ColumnHeader();
            this.SqModeCol = new ColumnHeader();
            this.SqValCol = new ColumnHeader();
            this.ClearCallsBtn = new Button();
            this.label11 = new Label();
            this.ComPortTimeout = new System.Windows.Forms.Timer(this.components);
            this.btnConfigLogging = new Button();
            this.EnableLogChk = new CheckBox();
            this.btnPower = new Button();
            this.UpdateDataTimer = new System.Windows.Forms.Timer(this.components);
            this.LED.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PortNumber
            // 
            this.PortNumber.Location = new Point(409, 114);
            this.PortNumber.Name = "PortNumber";
            this.PortNumber.Size = new Size(121, 20);
            this.PortNumber.TabIndex = 0;
            this.PortNumber.Text = "8086";
            this.PortNumber.KeyPress += new KeyPressEventHandler(this.PortNumber_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(333, 117);
            this.label1.Name = "label1";
            this.label1.Size = new Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Port Number";
            // 
            // btnStop
            // 
            this.btnStop.BackColor = Color.FromArgb(242, 213, 213);
            this.btnStop.Location = new Point(336, 32);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(195, 77);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.BackColor = Color.FromArgb(213, 247, 219);
            this.btnStart.Location = new Point(332, 33);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(199, 77);
            this.btnStart.TabIndex = 9;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // AudioSrcList
            // 
            this.AudioSrcList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AudioSrcList.FormattingEnabled = true;
            this.AudioSrcList.Location = new Point(409, 140);
            this.AudioSrcList.Name = "AudioSrcList";
            this.AudioSrcList.Size = new Size(121, 21);
            this.AudioSrcList.Sorted = true;
            this.AudioSrcList.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(333, 143);
            this.label2.Name = "label2";
            this.label2.Size = new Size(71, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Audio Source";
            // 
            // ComPortList
            // 
            this.ComPortList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComPortList.FormattingEnabled = true;
            this.ComPortList.Location = new Point(409, 167);
            this.ComPortList.Name = "ComPortList";
            this.ComPortList.Size = new Size(121, 21);
            this.ComPortList.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(333, 170);
            this.label3.Name = "label3";
            this.label3.Size = new Size(55, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Serial Port";
            // 
            // ListenChkBox
            // 
            this.ListenChkBox.CheckAlign = ContentAlignment.BottomCenter;
            this.ListenChkBox.Location = new Point(275, 170);
            this.ListenChkBox.Name = "ListenChkBox";
            this.ListenChkBox.Size = new Size(48, 47);
            this.ListenChkBox.TabIndex = 14;
            this.ListenChkBox.Text = "Listen Locally";
            this.ListenChkBox.TextAlign = ContentAlignment.MiddleCenter;
            this.ListenChkBox.UseVisualStyleBackColor = true;
            this.ListenChkBox.CheckedChanged += new EventHandler(this.ListenChkBox_CheckedChanged);
            // 
            // RemoteControl
            // 
            this.RemoteControl.CheckAlign = ContentAlignment.BottomCenter;
            this.RemoteControl.Location = new Point(464, 231);
            this.RemoteControl.Name = "RemoteControl";
            this.RemoteControl.Size = new Size(68, 49);
            this.RemoteControl.TabIndex = 15;
            this.RemoteControl.Text = "Remote Controllable";
            this.RemoteControl.TextAlign = ContentAlignment.MiddleCenter;
            this.RemoteControl.UseVisualStyleBackColor = true;
            this.RemoteControl.CheckedChanged += new EventHandler(this.RemoteControl_CheckedChanged);
            // 
            // LED
            // 
            this.LED.BackColor = Color.Black;
            this.LED.BorderStyle = BorderStyle.FixedSingle;
            this.LED.Controls.Add(this.richTextBox1);
            this.LED.Enabled = false;
            this.LED.Location = new Point(21, 36);
            this.LED.Name = "LED";
            this.LED.Size = new Size(246, 28);
            this.LED.TabIndex = 17;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Enabled = false;
            this.richTextBox1.Location = new Point(21, 39);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new Size(247, 133);
            this.richTextBox1.TabIndex = 32;
            this.richTextBox1.Text = "";
            this.richTextBox1.WordWrap = false;
            // 
            // tRSSI
            // 
            this.tRSSI.Enabled = false;
            this.tRSSI.Location = new Point(667, 183);
            this.tRSSI.Name = "tRSSI";
            this.tRSSI.Size = new Size(100, 20);
            this.tRSSI.TabIndex = 18;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(626, 186);
            this.label4.Name = "label4";
            this.label4.Size = new Size(35, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "RSSI:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tFreq
            // 
            this.tFreq.Enabled = false;
            this.tFreq.Location = new Point(667, 209);
            this.tFreq.Name = "tFreq";
            this.tFreq.Size = new Size(100, 20);
            this.tFreq.TabIndex = 20;
            // 
            // tRx
            // 
            this.tRx.Enabled = false;
            this.tRx.Location = new Point(773, 209);
            this.tRx.Name = "tRx";
            this.tRx.Size = new Size(46, 20);
            this.tRx.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(601, 212);
            this.label5.Name = "label5";
            this.label5.Size = new Size(60, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Frequency:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tZero
            // 
            this.tZero.Enabled = false;
            this.tZero.Location = new Point(667, 235);
            this.tZero.Name = "tZero";
            this.tZero.Size = new Size(100, 20);
            this.tZero.TabIndex = 23;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(601, 238);
            this.label6.Name = "label6";
            this.label6.Size = new Size(57, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "Zeromatic:";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tMute
            // 
            this.tMute.Enabled = false;
            this.tMute.Location = new Point(667, 157);
            this.tMute.Name = "tMute";
            this.tMute.Size = new Size(100, 20);
            this.tMute.TabIndex = 25;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(624, 160);
            this.label7.Name = "label7";
            this.label7.Size = new Size(34, 13);
            this.label7.TabIndex = 26;
            this.label7.Text = "Mute:";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(104, 10);
            this.label8.Name = "label8";
            this.label8.Size = new Size(43, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Battery:";
            this.label8.TextAlign = ContentAlignment.MiddleRight;
            this.label8.Visible = false;
            // 
            // tBatt
            // 
            this.tBatt.Enabled = false;
            this.tBatt.Location = new Point(156, 10);
            this.tBatt.Name = "tBatt";
            this.tBatt.Size = new Size(100, 20);
            this.tBatt.TabIndex = 27;
            this.tBatt.Visible = false;
            // 
            // tConnLog
            // 
            this.tConnLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tConnLog.Location = new Point(561, 66);
            this.tConnLog.Multiline = true;
            this.tConnLog.Name = "tConnLog";
            this.tConnLog.ScrollBars = ScrollBars.Both;
            this.tConnLog.Size = new Size(260, 76);
            this.tConnLog.TabIndex = 29;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(564, 46);
            this.label9.Name = "label9";
            this.label9.Size = new Size(82, 13);
            this.label9.TabIndex = 30;
            this.label9.Text = "Connection Log";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(738, 32);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(82, 24);
            this.btnClear.TabIndex = 31;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // LCDBox
            // 
            this.LCDBox.BackColor = Color.FromArgb(218, 254, 254);
            this.LCDBox.BorderStyle = BorderStyle.FixedSingle;
            this.LCDBox.Font = new Font("Microsoft Sans Serif", 14.2F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.LCDBox.Location = new Point(21, 66);
            this.LCDBox.Name = "LCDBox";
            this.LCDBox.ReadOnly = true;
            this.LCDBox.ScrollBars = RichTextBoxScrollBars.None;
            this.LCDBox.Size = new Size(246, 152);
            this.LCDBox.TabIndex = 32;
            this.LCDBox.Text = "1234567890123456";
            this.LCDBox.WordWrap = false;
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new Point(84, 252);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new Size(38, 23);
            this.btnLeft.TabIndex = 33;
            this.btnLeft.Text = "<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Location = new Point(140, 252);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new Size(38, 23);
            this.btnRight.TabIndex = 34;
            this.btnRight.Text = ">";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new Point(115, 225);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(38, 23);
            this.btnUp.TabIndex = 35;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new Point(115, 281);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(38, 23);
            this.btnDown.TabIndex = 36;
            this.btnDown.Text = "Dn";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.Location = new Point(21, 237);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new Size(55, 50);
            this.btnMenu.TabIndex = 37;
            this.btnMenu.Text = "Menu";
            this.btnMenu.UseVisualStyleBackColor = true;
            this.btnMenu.Click += new EventHandler(this.btnMenu_Click);
            // 
            // btnWx
            // 
            this.btnWx.Location = new Point(189, 309);
            this.btnWx.Name = "btnWx";
            this.btnWx.Size = new Size(52, 23);
            this.btnWx.TabIndex = 38;
            this.btnWx.Text = "Wx";
            this.btnWx.UseVisualStyleBackColor = true;
            this.btnWx.Click += new EventHandler(this.btnWx_Click);
            // 
            // btnAtt
            // 
            this.btnAtt.Location = new Point(189, 338);
            this.btnAtt.Name = "btnAtt";
            this.btnAtt.Size = new Size(52, 23);
            this.btnAtt.TabIndex = 39;
            this.btnAtt.Text = "Att";
            this.btnAtt.UseVisualStyleBackColor = true;
            this.btnAtt.Click += new EventHandler(this.btnAtt_Click);
            // 
            // btnPri
            // 
            this.btnPri.Location = new Point(189, 367);
            this.btnPri.Name = "btnPri";
            this.btnPri.Size = new Size(52, 23);
            this.btnPri.TabIndex = 40;
            this.btnPri.Text = "Pri";
            this.btnPri.UseVisualStyleBackColor = true;
            this.btnPri.Click += new EventHandler(this.btnPri_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.Location = new Point(189, 396);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new Size(52, 23);
            this.btnSkip.TabIndex = 41;
            this.btnSkip.Text = "Skip";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new EventHandler(this.btnSkip_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new Point(186, 237);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(55, 50);
            this.btnSelect.TabIndex = 42;
            this.btnSelect.Text = "Play/ Pause/ Select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // btn1
            // 
            this.btn1.Location = new Point(21, 309);
            this.btn1.Name = "btn1";
            this.btn1.Size = new Size(38, 23);
            this.btn1.TabIndex = 43;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new EventHandler(this.btn1_Click);
            // 
            // btn4
            // 
            this.btn4.Location = new Point(21, 338);
            this.btn4.Name = "btn4";
            this.btn4.Size = new Size(38, 23);
            this.btn4.TabIndex = 44;
            this.btn4.Text = "4";
            this.btn4.UseVisualStyleBackColor = true;
            this.btn4.Click += new EventHandler(this.btn4_Click);
            // 
            // btn7
            // 
            this.btn7.Location = new Point(21, 367);
            this.btn7.Name = "btn7";
            this.btn7.Size = new Size(38, 23);
            this.btn7.TabIndex = 45;
            this.btn7.Text = "7";
            this.btn7.UseVisualStyleBackColor = true;
            this.btn7.Click += new EventHandler(this.btn7_Click);
            // 
            // btnDot
            // 
            this.btnDot.Location = new Point(21, 396);
            this.btnDot.Name = "btnDot";
            this.btnDot.Size = new Size(38, 23);
            this.btnDot.TabIndex = 46;
            this.btnDot.Text = ".";
            this.btnDot.UseVisualStyleBackColor = true;
            this.btnDot.Click += new EventHandler(this.btnDot_Click);
            // 
            // btn2
            // 
            this.btn2.Location = new Point(79, 309);
            this.btn2.Name = "btn2";
            this.btn2.Size = new Size(38, 23);
            this.btn2.TabIndex = 47;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new EventHandler(this.btn2_Click);
            // 
            // btn5
            // 
            this.btn5.Location = new Point(79, 338);
            this.btn5.Name = "btn5";
            this.btn5.Size = new Size(38, 23);
            this.btn5.TabIndex = 48;
            this.btn5.Text = "5";
            this.btn5.UseVisualStyleBackColor = true;
            this.btn5.Click += new EventHandler(this.btn5_Click);
            // 
            // btn8
            // 
            this.btn8.Location = new Point(79, 367);
            this.btn8.Name = "btn8";
            this.btn8.Size = new Size(38, 23);
            this.btn8.TabIndex = 49;
            this.btn8.Text = "8";
            this.btn8.UseVisualStyleBackColor = true;
            this.btn8.Click += new EventHandler(this.btn8_Click);
            // 
            // btn0
            // 
            this.btn0.Location = new Point(79, 396);
            this.btn0.Name = "btn0";
            this.btn0.Size = new Size(38, 23);
            this.btn0.TabIndex = 50;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = true;
            this.btn0.Click += new EventHandler(this.btn0_Click);
            // 
            // btn3
            // 
            this.btn3.Location = new Point(137, 309);
            this.btn3.Name = "btn3";
            this.btn3.Size = new Size(38, 23);
            this.btn3.TabIndex = 51;
            this.btn3.Text = "3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.Click += new EventHandler(this.btn3_Click);
            // 
            // btn6
            // 
            this.btn6.Location = new Point(137, 338);
            this.btn6.Name = "btn6";
            this.btn6.Size = new Size(38, 23);
            this.btn6.TabIndex = 52;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = true;
            this.btn6.Click += new EventHandler(this.btn6_Click);
            // 
            // btn9
            // 
            this.btn9.Location = new Point(137, 367);
            this.btn9.Name = "btn9";
            this.btn9.Size = new Size(38, 23);
            this.btn9.TabIndex = 53;
            this.btn9.Text = "9";
            this.btn9.UseVisualStyleBackColor = true;
            this.btn9.Click += new EventHandler(this.btn9_Click);
            // 
            // btnFn
            // 
            this.btnFn.Location = new Point(137, 396);
            this.btnFn.Name = "btnFn";
            this.btnFn.Size = new Size(38, 23);
            this.btnFn.TabIndex = 54;
            this.btnFn.Text = "Fn";
            this.btnFn.UseVisualStyleBackColor = true;
            this.btnFn.Click += new EventHandler(this.btnFn_Click);
            // 
            // btnCCW
            // 
            this.btnCCW.Location = new Point(21, 429);
            this.btnCCW.Name = "btnCCW";
            this.btnCCW.Size = new Size(46, 42);
            this.btnCCW.TabIndex = 55;
            this.btnCCW.Text = "Turn Left";
            this.btnCCW.UseVisualStyleBackColor = true;
            this.btnCCW.Click += new EventHandler(this.btnCCW_Click);
            // 
            // btnCW
            // 
            this.btnCW.Location = new Point(129, 428);
            this.btnCW.Name = "btnCW";
            this.btnCW.Size = new Size(46, 42);
            this.btnCW.TabIndex = 56;
            this.btnCW.Text = "Turn Right";
            this.btnCW.UseVisualStyleBackColor = true;
            this.btnCW.Click += new EventHandler(this.btnCW_Click);
            // 
            // btnPush
            // 
            this.btnPush.Location = new Point(73, 428);
            this.btnPush.Name = "btnPush";
            this.btnPush.Size = new Size(50, 42);
            this.btnPush.TabIndex = 57;
            this.btnPush.Text = "PUSH Knob";
            this.btnPush.UseVisualStyleBackColor = true;
            this.btnPush.Click += new EventHandler(this.btnPush_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.aboutToolStripMenuItem });
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(839, 24);
            this.menuStrip1.TabIndex = 58;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "TRX Android Server still running";
            this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "TRX Android Server";
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // MinToTrayChkBox
            // 
            this.MinToTrayChkBox.CheckAlign = ContentAlignment.BottomCenter;
            this.MinToTrayChkBox.Location = new Point(275, 37);
            this.MinToTrayChkBox.Name = "MinToTrayChkBox";
            this.MinToTrayChkBox.Size = new Size(48, 47);
            this.MinToTrayChkBox.TabIndex = 59;
            this.MinToTrayChkBox.Text = "Min To Tray";
            this.MinToTrayChkBox.TextAlign = ContentAlignment.MiddleCenter;
            this.MinToTrayChkBox.UseVisualStyleBackColor = true;
            this.MinToTrayChkBox.CheckedChanged += new EventHandler(this.chkMinToTray_CheckedChanged);
            // 
            // AutoStartChkBox
            // 
            this.AutoStartChkBox.CheckAlign = ContentAlignment.BottomCenter;
            this.AutoStartChkBox.Location = new Point(277, 100);
            this.AutoStartChkBox.Name = "AutoStartChkBox";
            this.AutoStartChkBox.Size = new Size(45, 49);
            this.AutoStartChkBox.TabIndex = 60;
            this.AutoStartChkBox.Text = "Auto Start";
            this.AutoStartChkBox.TextAlign = ContentAlignment.MiddleCenter;
            this.AutoStartChkBox.UseVisualStyleBackColor = true;
            this.AutoStartChkBox.CheckedChanged += new EventHandler(this.AutoStartChkBox_CheckedChanged);
            // 
            // CompressAudioChkBox
            // 
            this.CompressAudioChkBox.CheckAlign = ContentAlignment.BottomCenter;
            this.CompressAudioChkBox.Location = new Point(534, 233);
            this.CompressAudioChkBox.Name = "CompressAudioChkBox";
            this.CompressAudioChkBox.Size = new Size(64, 47);
            this.CompressAudioChkBox.TabIndex = 61;
            this.CompressAudioChkBox.Text = "Compress Audio";
            this.CompressAudioChkBox.TextAlign = ContentAlignment.MiddleCenter;
            this.CompressAudioChkBox.UseVisualStyleBackColor = true;
            this.CompressAudioChkBox.CheckedChanged += new EventHandler(this.ComppressAudioChkBox_CheckedChanged);
            // 
            // LCDFontBox
            // 
            this.LCDFontBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LCDFontBox.FormattingEnabled = true;
            this.LCDFontBox.Items.AddRange(new object[] { "Regular", "Light", "Bold" });
            this.LCDFontBox.Location = new Point(409, 194);
            this.LCDFontBox.Name = "LCDFontBox";
            this.LCDFontBox.Size = new Size(121, 21);
            this.LCDFontBox.TabIndex = 62;
            this.LCDFontBox.SelectedIndexChanged += new EventHandler(this.LCDFontBox_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(333, 198);
            this.label10.Name = "label10";
            this.label10.Size = new Size(52, 13);
            this.label10.TabIndex = 63;
            this.label10.Text = "LCD Font";
            // 
            // LogChkBox
            // 
            this.LogChkBox.CheckAlign = ContentAlignment.BottomCenter;
            this.LogChkBox.Location = new Point(346, 231);
            this.LogChkBox.Name = "LogChkBox";
            this.LogChkBox.Size = new Size(58, 49);
            this.LogChkBox.TabIndex = 64;
            this.LogChkBox.Text = "Log To File";
            this.LogChkBox.TextAlign = ContentAlignment.MiddleCenter;
            this.LogChkBox.UseVisualStyleBackColor = true;
            this.LogChkBox.CheckedChanged += new EventHandler(this.LogChkBox_CheckedChanged);
            // 
            // CallLogView
            // 
            this.CallLogView.AllowColumnReorder = true;
            this.CallLogView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.CallLogView.Columns.AddRange(new ColumnHeader[] {
                this.TimeCol,
                this.TypeCol,
                this.FrequencyCol,
                this.AlphatagCol,
                this.SystemCol,
                this.SiteCol,
                this.TGIDINFOCol,
                this.TGIDDECCol,
                this.RadioIdCol,
                this.TsysTypeCol,
                this.OtherCol,
                this.SqModeCol,
                this.SqValCol});
            this.CallLogView.Location = new Point(273, 292);
            this.CallLogView.Name = "CallLogView";
            this.CallLogView.Size = new Size(547, 178);
            this.CallLogView.TabIndex = 65;
            this.CallLogView.UseCompatibleStateImageBehavior = false;
            this.CallLogView.View = View.Details;
            // 
            // TimeCol
            // 
            this.TimeCol.Text = "Time";
            this.TimeCol.Width = 53;
            // 
            // TypeCol
            // 
            this.TypeCol.Text = "Type";
            this.TypeCol.Width = 56;
            // 
            // FrequencyCol
            // 
            this.FrequencyCol.Text = "Frequency";
            this.FrequencyCol.Width = 74;
            // 
            // AlphatagCol
            // 
            this.AlphatagCol.Text = "AlphaTag";
            this.AlphatagCol.Width = 99;
            // 
            // SystemCol
            // 
            this.SystemCol.Text = "System";
            this.SystemCol.Width = 99;
            // 
            // SiteCol
            // 
            this.SiteCol.DisplayIndex = 8;
            this.SiteCol.Text = "Site";
            this.SiteCol.Width = 99;
            // 
            // TGIDINFOCol
            // 
            this.TGIDINFOCol.DisplayIndex = 5;
            this.TGIDINFOCol.Text = "TGID/Freq Info";
            this.TGIDINFOCol.Width = 99;
            // 
            // TGIDDECCol
            // 
            this.TGIDDECCol.Text = "TGID Dec";
            this.TGIDDECCol.Width = 77;
            // 
            // RadioIdCol
            // 
            this.RadioIdCol.DisplayIndex = 6;
            this.RadioIdCol.Text = "Radio ID";
            this.RadioIdCol.Width = 65;
            // 
            // TsysTypeCol
            // 
            this.TsysTypeCol.Text = "System Type";
            this.TsysTypeCol.Width = 75;
            // 
            // OtherCol
            // 
            this.OtherCol.Text = "Other";
            this.OtherCol.Width = 99;
            // 
            // SqModeCol
            // 
            this.SqModeCol.Text = "Sq Mode";
            // 
            // SqValCol
            // 
            this.SqValCol.Text = "Sq Value";
            // 
            // ClearCallsBtn
            // 
            this.ClearCallsBtn.Location = new Point(738, 262);
            this.ClearCallsBtn.Name = "ClearCallsBtn";
            this.ClearCallsBtn.Size = new Size(82, 24);
            this.ClearCallsBtn.TabIndex = 66;
            this.ClearCallsBtn.Text = "Clear";
            this.ClearCallsBtn.UseVisualStyleBackColor = true;
            this.ClearCallsBtn.Click += new EventHandler(this.ClearCallsBtn_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(277, 273);
            this.label11.Name = "label11";
            this.label11.Size = new Size(45, 13);
            this.label11.TabIndex = 67;
            this.label11.Text = "Call Log";
            this.label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ComPortTimeout
            // 
            this.ComPortTimeout.Interval = 2500;
            this.ComPortTimeout.Tick += new EventHandler(this.ComPortTimeout_tick);
            // 
            // btnConfigLogging
            // 
            this.btnConfigLogging.Location = new Point(273, 232);
            this.btnConfigLogging.Name = "btnConfigLogging";
            this.btnConfigLogging.Size = new Size(67, 36);
            this.btnConfigLogging.TabIndex = 68;
            this.btnConfigLogging.Text = "Config Logging";
            this.btnConfigLogging.UseVisualStyleBackColor = true;
            this.btnConfigLogging.Click += new EventHandler(this.btnConfigLogging_Click);
            // 
            // EnableLogChk
            // 
            this.EnableLogChk.CheckAlign = ContentAlignment.BottomCenter;
            this.EnableLogChk.Location = new Point(406, 231);
            this.EnableLogChk.Name = "EnableLogChk";
            this.EnableLogChk.Size = new Size(56, 49);
            this.EnableLogChk.TabIndex = 69;
            this.EnableLogChk.Text = "Enable Logging";
            this.EnableLogChk.TextAlign = ContentAlignment.MiddleCenter;
            this.EnableLogChk.UseVisualStyleBackColor = true;
            this.EnableLogChk.CheckedChanged += new EventHandler(this.EnableLogChk_CheckedChanged);
            // 
            // btnPower
            // 
            this.btnPower.Location = new Point(190, 428);
            this.btnPower.Name = "btnPower";
            this.btnPower.Size = new Size(50, 42);
            this.btnPower.TabIndex = 70;
            this.btnPower.Text = "Power";
            this.btnPower.UseVisualStyleBackColor = true;
            this.btnPower.Click += new EventHandler(this.btnPower_Click);
            // 
            // UpdateDataTimer
            // 
            this.UpdateDataTimer.Interval = 500;
            this.UpdateDataTimer.Tick += new EventHandler(this.UpdateDataTimer_Tick);
            // 
            // MainTRXForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(839, 482);
            this.Controls.Add(this.btnPower);
            this.Controls.Add(this.EnableLogChk);
            this.Controls.Add(this.btnConfigLogging);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.ClearCallsBtn);
            this.Controls.Add(this.CallLogView);
            this.Controls.Add(this.LogChkBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.LCDFontBox);
            this.Controls.Add(this.CompressAudioChkBox);
            this.Controls.Add(this.AutoStartChkBox);
            this.Controls.Add(this.MinToTrayChkBox);
            this.Controls.Add(this.btnPush);
            this.Controls.Add(this.btnCW);
            this.Controls.Add(this.btnCCW);
            this.Controls.Add(this.btnFn);
            this.Controls.Add(this.btn9);
            this.Controls.Add(this.btn6);
            this.Controls.Add(this.btn3);
            this.Controls.Add(this.btn0);
            this.Controls.Add(this.btn8);
            this.Controls.Add(this.btn5);
            this.Controls.Add(this.btn2);
            this.Controls.Add(this.btnDot);
            this.Controls.Add(this.btn7);
            this.Controls.Add(this.btn4);
            this.Controls.Add(this.btn1);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnPri);
            this.Controls.Add(this.btnAtt);
            this.Controls.Add(this.btnWx);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.LCDBox);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tConnLog);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tBatt);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tMute);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tZero);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tRx);
            this.Controls.Add(this.tFreq);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tRSSI);
            this.Controls.Add(this.LED);
            this.Controls.Add(this.ListenChkBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ComPortList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.AudioSrcList);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PortNumber);
            this.Controls.Add(this.RemoteControl);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(855, 520);
            this.Name = "MainTRXForm";
            this.Text = "TRX Android Server";
            this.FormClosing += new FormClosingEventHandler(this.MainTRXForm_FormClosing);
            this.Load += new EventHandler(this.MainTRXForm_Load);
            this.Resize += new EventHandler(this.MainTRXForm_Resize);
            this.LED.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Controls created in InitializeComponent; serialPort1, the timers and notifyIcon1 belong
        /// to the components container.
        /// </summary>
        private TextBox PortNumber;
        private Label label1;
        private Button btnStop;
        private SerialPort serialPort1;
        private Button btnStart;
        private ComboBox AudioSrcList;
        private Label label2;
        private ComboBox ComPortList;
        private Label label3;
        private CheckBox ListenChkBox;
        private CheckBox RemoteControl;
        private Panel LED;
        private TextBox tRSSI;
        private Label label4;
        private TextBox tFreq;
        private TextBox tRx;
        private Label label5;
        private TextBox tZero;
        private Label label6;
        private TextBox tMute;
        private Label label7;
        private Label label8;
        private TextBox tBatt;
        private TextBox tConnLog;
        private Label label9;
        private Button btnClear;
        private RichTextBox richTextBox1;
        private RichTextBox LCDBox;
        private Button btnLeft;
        private Button btnRight;
        private Button btnUp;
        private Button btnDown;
        private Button btnMenu;
        private Button btnWx;
        private Button btnAtt;
        private Button btnPri;
        private Button btnSkip;
        private Button btnSelect;
        private Button btn1;
        private Button btn4;
        private Button btn7;
        private Button btnDot;
        private Button btn2;
        private Button btn5;
        private Button btn8;
        private Button btn0;
        private Button btn3;
        private Button btn6;
        private Button btn9;
        private Button btnFn;
        private Button btnCCW;
        private Button btnCW;
        private Button btnPush;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private NotifyIcon notifyIcon1;
        private CheckBox MinToTrayChkBox;
        private CheckBox AutoStartChkBox;
        private CheckBox CompressAudioChkBox;
        private ComboBox LCDFontBox;
        private Label label10;
        private CheckBox LogChkBox;
        private ListView CallLogView;
        private ColumnHeader TimeCol;
        private ColumnHeader TypeCol;
        private ColumnHeader FrequencyCol;
        private ColumnHeader AlphatagCol;
        private ColumnHeader SystemCol;
        private ColumnHeader SiteCol;
        private ColumnHeader TGIDINFOCol;
        private ColumnHeader TGIDDECCol;
        private ColumnHeader RadioIdCol;
        private ColumnHeader OtherCol;
        private ColumnHeader TsysTypeCol;
        private Button ClearCallsBtn;
        private Label label11;
        private System.Windows.Forms.Timer ComPortTimeout;
        private Button btnConfigLogging;
        private CheckBox EnableLogChk;
        private ColumnHeader SqModeCol;
        private ColumnHeader SqValCol;
        private Button btnPower;
        private System.Windows.Forms.Timer UpdateDataTimer;

        #endregion
    }
}
