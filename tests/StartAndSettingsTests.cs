/*
 * Checks MainTRXForm's start-up and its settings. This covers what the window shows with no
 * Settings.ini, which values a Settings.ini brings back and which saveSettings writes, how
 * malformed values fall back to defaults, and the window options in the menu and the tray. Each
 * test opens the form through FormHarness in a fresh folder, so the defaults seen are the form's
 * own.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class StartAndSettingsTests
{
    [Fact]
    public void StartOpensTheWindowOfflineWithTheAudioInputsAndTheLcdFont()
    {
        // No settings string, so there is no Settings.ini and every value comes from the form's
        // defaults.
        using (FormHarness h = new FormHarness())
        {
            Form form = h.Open();
            Assert.Equal("TRX Android Server", form.Text);
            Assert.Contains("OFFLINE", h.Lcd);
            Assert.Contains("Linux stub device", h.Get<ComboBox>("AudioSrcList").Items.Cast<string>());
            Assert.Equal("DejaVu Sans Mono", h.Get<RichTextBox>("LCDBox").Font.FontFamily.Name);
        }
    }

    [Fact]
    public void SettingsComeBackAtStartAndAreSavedFromTheForm()
    {
        // WindowSize takes width:height and WindowLocation x:y. ColN takes the display index and
        // width of column N, so Col12=0:90 moves column 12 to the front at 90 pixels.
        string settings = "NetworkPortNumber=9001\nAudioSource=Linux stub device\nRemoteControl=True\nListen=True\n"
            + "MinToTray=True\nCompressAudio=True\nFont=Bold\nLogging=True\nSaveLogs=True\nAppendDate=False\n"
            + "BaseName=Calls\nFolder=/tmp\nCallLogLimit=5\nWindowSize=900:560\nWindowLocation=40:30\nCol12=0:90\n";
        using (FormHarness h = new FormHarness(settings))
        {
            Form form = h.Open();
            Assert.Equal("9001", h.Get<TextBox>("PortNumber").Text);
            Assert.Equal("Linux stub device", h.Get<ComboBox>("AudioSrcList").Text);
            Assert.Equal("Bold", h.Get<ComboBox>("LCDFontBox").Text);
            Assert.True(h.Get<RichTextBox>("LCDBox").Font.Bold);
            foreach (string box in new[] { "RemoteControl", "ListenChkBox", "MinToTrayChkBox", "CompressAudioChkBox", "LogChkBox", "EnableLogChk" })
            {
                Assert.True(h.Get<CheckBox>(box).Checked, box);
            }
            // AutoStart is absent from the settings, so it stays off.
            Assert.False(h.Get<CheckBox>("AutoStartChkBox").Checked);
            Assert.Equal(new object[] { "Calls", "/tmp", false, 5 },
                new object[] { h.Get<string>("BaseName"), h.Get<string>("FolderName"), h.Get<bool>("AppendDate"), h.Get<int>("CallLogLimit") });
            Assert.Equal(new Size(900, 560), form.Size);
            ColumnHeader sqVal = h.Get<ListView>("CallLogView").Columns[12];
            Assert.Equal(new[] { 0, 90 }, new[] { sqVal.DisplayIndex, sqVal.Width });

            // saveSettings writes the form's current state, including changes made on the form
            // after loading.
            h.Get<CheckBox>("AutoStartChkBox").Checked = true;
            h.Call("saveSettings");
            string saved = File.ReadAllText("Settings.ini");
            Assert.Contains("AutoStart=True", saved);
            Assert.Contains("Font=Bold", saved);
            Assert.Contains("Col12=0:90", saved);
        }
    }

    [Fact]
    public void MissingOrMalformedSettingsKeepTheDefaults()
    {
        // Kept from the first form to compare against the second.
        Size defaultSize;
        using (FormHarness h = new FormHarness())
        {
            Form form = h.Open();
            defaultSize = form.Size;
            Assert.Equal("8086", h.Get<TextBox>("PortNumber").Text);
            Assert.Equal("Regular", h.Get<ComboBox>("LCDFontBox").Text);
            Assert.Equal("Traffic", h.Get<string>("BaseName"));
        }
        // A non-numeric size, a non-numeric column index and an empty font name, each of which
        // should be ignored.
        using (FormHarness h = new FormHarness("WindowSize=big\nCol0=wide:200\nFont=\n"))
        {
            Form form = h.Open();
            Assert.Equal(defaultSize, form.Size);
            // 53 is the column's default width, which is kept when its entry cannot be parsed.
            Assert.Equal(53, h.Get<ListView>("CallLogView").Columns[0].Width);
            Assert.Equal("Regular", h.Get<ComboBox>("LCDFontBox").Text);
        }
    }

    [Fact]
    public void WindowOptionsMinToTrayFontAndClear()
    {
        using (FormHarness h = new FormHarness("MinToTray=True\n"))
        {
            Form form = h.Open();
            string about = null;
            // Records the about dialog's title and the texts of its controls, then closes it.
            h.OnDialog = dialog => { about = dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)); dialog.Close(); };
            h.Click("aboutToolStripMenuItem_Click");
            Assert.Equal("About TRX Android Server: TRX Android Server Version 1.0.0.0 OK", about);
            h.Get<ComboBox>("LCDFontBox").SelectedItem = "Bold";
            Assert.True(h.Get<RichTextBox>("LCDBox").Font.Bold);
            h.Get<TextBox>("tConnLog").Text = "12/10/26 10:00:00 : Connections Began";
            h.Click("btnClear_Click");
            Assert.Equal("", h.Get<TextBox>("tConnLog").Text);

            // With MinToTray on, minimizing hides the form and shows the tray icon, whose text
            // carries the server state.
            form.WindowState = FormWindowState.Minimized;
            Assert.True(FormHarness.Pump(() => !form.Visible), "not hidden to the tray");
            NotifyIcon tray = h.Get<NotifyIcon>("notifyIcon1");
            Assert.True(tray.Visible);
            Assert.Equal("TRX Android Server - OFFLINE", tray.Text);
            // the form's own way back takes the icon out of the tray (Mono's NotifyIcon finalizer hangs on one left there)
            h.Call("notifyIcon1_MouseDoubleClick", null, null);
        }
    }
}
