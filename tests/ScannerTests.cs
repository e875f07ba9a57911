/*
 * Runs MainTRXForm against the scanner script started through FormHarness and checks what reaches
 * the window and what is sent back. Running holds the settings Start's checks require: an audio
 * input, a serial port name and a network port. The tests cover the mirrored LCD and status boxes,
 * the key code each front-panel button sends, the checks Start makes before opening anything, and
 * how the form stops when the scanner falls silent or goes away.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ScannerTests
{
    /// <summary>
    /// Tests append further key=value lines to this string.
    /// </summary>
    public const string Running = "AudioSource=Linux stub device\nComPortName=/dev/ttyUSB0\nNetworkPortNumber=18086\n";

    [Fact]
    public void StartMirrorsTheScannersLcdAndStatusAndStopGoesOffline()
    {
        using (FormHarness h = new FormHarness(Running))
        {
            h.StartScanner(new List<string>());
            h.Open();
            h.Click("btnStart_Click");
            // Waits until both the LCD and the battery box show values. On timeout, the LCD's text
            // is the failure message.
            Assert.True(FormHarness.Pump(() => h.Lcd.Contains("County Fire") && h.Get<TextBox>("tBatt").Text != ""), h.Lcd);
            // Each LCD line is trimmed of its padding before comparing.
            Assert.Equal(new[] { "SCAN", "County Fire", "Dispatch", "TGID 1234", "460.1250", "NFM" }, h.Lcd.Split('\n').Select(l => l.Trim()));
            Assert.Equal(new[] { "460.125000", "NFM", "UnMute", "37", "2", "412" },
                new[] { "tFreq", "tRx", "tMute", "tRSSI", "tZero", "tBatt" }.Select(box => h.Get<TextBox>(box).Text));
            Assert.Equal(Color.FromArgb(0, 255, 0), h.Get<Panel>("LED").BackColor);
            Assert.Contains("Connections Began", h.Get<TextBox>("tConnLog").Text);
            Assert.Contains("ComPortName=/dev/ttyUSB0", File.ReadAllText("Settings.ini"));

            h.Click("btnStop_Click");
            Assert.Contains("OFFLINE", h.Lcd);
            Assert.Contains("Connections Ended", h.Get<TextBox>("tConnLog").Text);
            Assert.False(h.Get<bool>("serialOpen"));
        }
    }

    [Fact]
    public void EveryFrontPanelButtonSendsItsKeyCode()
    {
        using (FormHarness h = new FormHarness(Running))
        {
            List<string> scanner = new List<string>();
            h.StartScanner(scanner);
            h.Open();
            h.Click("btnStart_Click");
            Assert.True(FormHarness.Pump(() => h.Lcd.Contains("County Fire")));
            string[] keys = { "btn1", "btn2", "btn3", "btn4", "btn5", "btn6", "btn7", "btn8", "btn9", "btn0", "btnDot", "btnFn",
                "btnUp", "btnDown", "btnLeft", "btnRight", "btnSelect", "btnMenu", "btnWx", "btnAtt", "btnPri", "btnSkip",
                "btnCCW", "btnPush", "btnCW", "btnPower" };
            // A parallel array to keys: btn1 sends 29, and so on through btnPower, which sends 43.
            int[] codes = { 29, 22, 30, 23, 31, 24, 32, 25, 33, 26, 19, 12, 8, 10, 16, 2, 9, 17, 3, 15, 5, 1, 41, 42, 40, 43 };
            foreach (string key in keys)
            {
                h.Get<Button>(key).PerformClick();
                // 20 ms of messages after each click.
                FormHarness.Pump(() => false, 20);
            }
            // Waits until as many lines starting with key as there are codes have arrived, then
            // checks their order and values.
            Assert.True(FormHarness.Pump(() => { lock (scanner) return scanner.Count(l => l.StartsWith("key")) == codes.Length; }));
            lock (scanner) Assert.Equal(codes.Select(c => "key " + c), scanner.Where(l => l.StartsWith("key")));
            // The last key, 43 from btnPower, is expected to come back on the LCD.
            Assert.True(FormHarness.Pump(() => h.Lcd.Contains("KEY 43")), "the key comes back on the scanner's LCD");
        }
    }

    [Fact]
    public void StartIsRefusedWithoutAudioInputValidPortOrSerialPort()
    {
        // No AudioSource and no NetworkPortNumber, so the first Start is refused for lack of an
        // audio input.
        using (FormHarness h = new FormHarness("ComPortName=/dev/ttyUSB0\n"))
        {
            h.StartScanner(new List<string>());
            h.Open();
            h.Click("btnStart_Click");
            h.Get<ComboBox>("AudioSrcList").SelectedIndex = 0;
            // 70000 is above 65535, the largest TCP port number.
            h.Get<TextBox>("PortNumber").Text = "70000";
            h.Click("btnStart_Click");
            h.Get<TextBox>("PortNumber").Text = "18086";
            // -1 clears the port selection.
            h.Get<ComboBox>("ComPortList").SelectedIndex = -1;
            h.Click("btnStart_Click");
            Assert.True(FormHarness.Pump(() => h.Messages.Count == 3));
            Assert.Equal(new[] { "Please select an audio input device.", "Invalid network port number",
                "Please select the COM port attached to your scanner." }, h.Messages);
            // A refused Start opens nothing and saves nothing. NetworkPortNumber was never in the
            // file, so its absence shows no save happened.
            Assert.False(h.Get<bool>("serialOpen") || h.Get<bool>("AudioActive") || File.ReadAllText("Settings.ini").Contains("NetworkPortNumber"));
            Assert.True(h.Get<Button>("btnStart").Visible);
        }
    }

    [Fact]
    public void AScannerThatFallsSilentOrGoesAwayStopsTheServerWithAnError()
    {
        // AutoStart starts the server while the form is being made, with no click.
        using (FormHarness h = new FormHarness(Running + "AutoStart=True\n"))
        {
            Process scanner = h.StartScanner(new List<string>());
            h.Open();
            Assert.True(FormHarness.Pump(() => h.Lcd.Contains("County Fire")), "Auto Start starts at launch");
            // SIGSTOP freezes the script without closing anything, so the form meets silence. Up
            // to 5 s are allowed for the form to notice.
            Process.Start("kill", "-STOP " + scanner.Id).WaitForExit();
            Assert.True(FormHarness.Pump(() => h.Messages.Count == 1, 5000));
            // The script is resumed straight away, so the same process can be used again.
            Process.Start("kill", "-CONT " + scanner.Id).WaitForExit();
            Assert.Contains("Please check the serial port and try again.", h.Messages[0]);
            Assert.Contains("OFFLINE", h.Lcd);
            // The old listener must end before Start runs again.
            h.Settle();

            h.Click("btnStart_Click");
            Assert.True(FormHarness.Pump(() => h.Get<TextBox>("tConnLog").Text.Split('\n').Length > 3 && h.Lcd.Contains("County Fire")));
            // A plain kill sends SIGTERM and the script exits, which gives a different message
            // from the frozen case.
            Process.Start("kill", scanner.Id.ToString()).WaitForExit();
            Assert.True(FormHarness.Pump(() => h.Messages.Count == 2, 5000));
            Assert.Equal("There was a problem communicating with the scanner.", h.Messages[1]);
            Assert.True(h.Get<Button>("btnStart").Visible);
        }
    }
}
