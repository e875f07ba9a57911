/*
 * Checks MainTRXForm's call log: the calls shown in its list view and the lines written to its CSV
 * file. One test drives a whole run against the scanner script and reads both outputs. The others
 * reach the form's private fields and methods through FormHarness: they feed hand-built call
 * records to ProcessCallInfo, call OpenCsv directly and answer the logging dialog. Each test
 * builds its own FormHarness, so each starts from a fresh working folder and Settings.ini.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TrxAndroidServer;
using Xunit;

public class CallLogTests
{
    [Fact]
    public void ACallFromTheScannerIsLoggedInTheListAndTheCsvFile()
    {
        // Running lets Start pass its checks. The logging keys turn on file saving with no date
        // suffix, so the file is named Calls.CSV.
        using (FormHarness h = new FormHarness(ScannerTests.Running + "Logging=True\nSaveLogs=True\nAppendDate=False\nBaseName=Calls\n"))
        {
            // The folder is only known once the harness exists, so it is appended to the
            // Settings.ini the constructor wrote, before Open reads it.
            File.AppendAllText("Settings.ini", "Folder=" + h.Folder + "\n");
            // This test never reads the output list, but StartScanner still waits for the script's
            // first line.
            h.StartScanner(new List<string>());
            h.Open();
            h.Click("btnStart_Click");
            ListView log = h.Get<ListView>("CallLogView");
            // Runs messages until the first call shows. The next 1.5 s of messages gives a repeat
            // of the same call time to arrive.
            Assert.True(FormHarness.Pump(() => log.Items.Count == 1));
            FormHarness.Pump(() => false, 1500);
            Assert.Equal(1, log.Items.Count);   // the squelch stays open: the same call once
            h.Click("btnStop_Click");

            // Trailing NUL padding is trimmed from each sub-item before the first ten columns are
            // compared.
            Assert.Equal(new[] { "14:03:05", "1", "460.125000", "Dispatch", "County Fire", "North Tower", "Fire Dispatch", "1234", "5678", "0" },
                log.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(10).Select(s => s.Text.TrimEnd('\0')));
            string[] csv = File.ReadAllLines(Path.Combine(h.Folder, "Calls.CSV"));
            // The title line, written because the file was new, and the one call.
            Assert.Equal(2, csv.Length);
            Assert.StartsWith("PC Datetime,Scanner Datetime,Call Type,Frequency,", csv[0]);
            // The line starts with the PC's own time, which changes from run to run, so only its
            // end is compared. Text fields come quoted and numbers bare.
            Assert.EndsWith(",12/10/2026 14:03:05,\"1\",460.125000,460.500000,\"Dispatch\",\"County Fire\",\"Fire Dispatch\","
                + "1234,0,5678,0,\"North Tower\",0,\"\",0,1,12,\"1\",\"12\"", csv[1]);
        }
    }

    // a call record as the scanner sends it, at the offsets ProcessCallInfo reads
    static byte[] Record(int tgid, int radio, uint frequency)
    {
        // Zero-filled except for the day, the year byte and the three values copied below.
        byte[] r = new byte[512];
        r[35] = 1;   // day of the month
        r[39] = 126; // 2026
        // BitConverter gives the bytes least significant first on a little-endian machine, so
        // Reverse stores each value most significant first. For example, tgid 100 becomes 00 00 00
        // 64 at offsets 102 to 105.
        Array.Copy(BitConverter.GetBytes(tgid).Reverse().ToArray(), 0, r, 102, 4);
        Array.Copy(BitConverter.GetBytes(radio).Reverse().ToArray(), 0, r, 110, 4);
        // The test expects 852500000 to show as 852.500000, so this value is read as Hz and shown
        // in MHz.
        Array.Copy(BitConverter.GetBytes(frequency).Reverse().ToArray(), 0, r, 156, 4);
        return r;
    }

    [Fact]
    public void OnlyNewCallsOffTheControlChannelAreLoggedUpToTheLimit()
    {
        // Only two rows may stay in the list.
        using (FormHarness h = new FormHarness("CallLogLimit=2\n"))
        {
            h.Open();
            ScannerPacket status = h.Get<ScannerPacket>("ScanPkt");
            ListView log = h.Get<ListView>("CallLogView");
            // Puts the record in the form's response field and runs ProcessCallInfo on it, with no
            // serial port involved.
            Action<byte[]> receive = record => { h.Set("response", record); h.Call("ProcessCallInfo"); };

            receive(Record(100, 7, 851000000));
            Assert.Equal(0, log.Items.Count);   // squelch closed
            status.SquelchState = true;
            // Two identical records while the squelch stays open must make a single row.
            receive(Record(100, 7, 851000000));
            receive(Record(100, 7, 851000000));
            Assert.Equal(1, log.Items.Count);
            status.SquelchState = false;
            // With the squelch closed, the record logs nothing, but the next identical record then
            // counts as a new call.
            receive(Record(100, 7, 851000000));
            status.SquelchState = true;
            receive(Record(100, 7, 851000000));
            Assert.Equal(2, log.Items.Count);   // the same call again after the squelch closed
            // A zero frequency keeps the record out of the log.
            receive(Record(200, 8, 0));
            Assert.Equal(2, log.Items.Count);   // control channel
            // A third call against a limit of two. The newest row goes on top and the oldest drops
            // out, leaving tgids 300 and the second 100 in column 7.
            receive(Record(300, 9, 852500000));
            Assert.Equal(new[] { "300", "100" }, log.Items.Cast<ListViewItem>().Select(i => i.SubItems[7].Text));
            Assert.Equal("852.500000", log.Items[0].SubItems[2].Text);

            h.Click("ClearCallsBtn_Click");
            Assert.Equal(0, log.Items.Count);
        }
    }

    [Fact]
    public void CsvFieldsAreQuotedWithoutTheScannersPadding()
    {
        // Quote drops the trailing NULs and spaces, doubles each inner quote and wraps the whole
        // field in quotes, so the comma stays inside one field.
        Assert.Equal("\"Fire \"\"A\"\", North\"", CallPacket.Quote("Fire \"A\", North\0\0  \0"));
        // true returns the value quoted for the CSV, and false returns it bare.
        Assert.Equal("\"12\"", new CallPacket { sqval = 12 }.sqvalStr(true));
        Assert.Equal("12", new CallPacket { sqval = 12 }.sqvalStr(false));
    }

    [Fact]
    public void TheCsvFileIsNamedByDayAndAFileThatCantBeOpenedTurnsFileLoggingOff()
    {
        using (FormHarness h = new FormHarness("SaveLogs=True\nBaseName=Calls\n"))
        {
            h.Open();
            // Setting the folder directly lets OpenCsv run without the dialog.
            h.Set("FolderName", h.Folder);
            // Opened and closed twice on the same day. The second open reuses the dated file and
            // must not write the titles again.
            h.Call("OpenCsv");
            h.Click("btnStop_Click");
            h.Call("OpenCsv");
            h.Click("btnStop_Click");
            // AppendDate defaults to on, so the name carries -yyyyMMdd.
            string daily = Path.Combine(h.Folder, "Calls-" + DateTime.Now.ToString("yyyyMMdd") + ".CSV");
            Assert.Single(File.ReadAllLines(daily));   // titles once, in a new file only

            // A folder that does not exist makes the open fail.
            h.Set("FolderName", Path.Combine(h.Folder, "missing"));
            h.Call("OpenCsv");
            Assert.True(FormHarness.Pump(() => h.Messages.Count == 1));
            Assert.StartsWith("There was a problem opening the CSV file for writing.", h.Messages[0]);
            // After the failure, both the checkbox and the islogging flag must be off.
            Assert.False(h.Get<CheckBox>("LogChkBox").Checked || h.Get<bool>("islogging"));
        }
    }

    [Fact]
    public void TheConfigLoggingDialogKeepsWhatOkConfirms()
    {
        using (FormHarness h = new FormHarness())
        {
            h.Open();
            List<object[]> shown = new List<object[]>();
            // Sets how the next dialog is answered. It records the values it was shown, overwrites
            // them, then clicks OK or Cancel.
            Action<string, bool> answer = (name, ok) => h.OnDialog = dialog =>
            {
                LogSettingsForm settings = (LogSettingsForm)dialog;
                shown.Add(new object[] { settings.BaseName, settings.LogFolder, settings.AppendDate, settings.LogLimit });
                settings.BaseName = name;
                settings.LogFolder = h.Folder;
                settings.AppendDate = false;
                settings.LogLimit = 50;
                (ok ? settings.AcceptButton : settings.CancelButton).PerformClick();
            };
            // Cancel must keep nothing.
            answer("Other", false);
            h.Click("btnConfigLogging_Click");
            // OK with an empty base name must not be kept either, and no Settings.ini is written.
            answer("", true);
            h.Click("btnConfigLogging_Click");
            Assert.False(File.Exists("Settings.ini"));
            answer("Night", true);
            h.Click("btnConfigLogging_Click");
            // Only the third answer's values are taken into the form.
            Assert.Equal(new object[] { "Night", h.Folder, false, 50 },
                new object[] { h.Get<string>("BaseName"), h.Get<string>("FolderName"), h.Get<bool>("AppendDate"), h.Get<int>("CallLogLimit") });
            // All three dialogs showed the defaults, so neither the cancelled answer nor the
            // empty-name answer changed anything. The default folder shows as the harness's
            // working folder.
            Assert.All(shown, values => Assert.Equal(new object[] { "Traffic", h.Folder, true, 1000 }, values));
            Assert.Equal(3, shown.Count);
            string saved = File.ReadAllText("Settings.ini");
            Assert.Contains("BaseName=Night", saved);
            Assert.Contains("CallLogLimit=50", saved);
        }
    }
}
