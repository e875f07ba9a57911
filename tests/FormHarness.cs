/*
 * Hosts a real MainTRXForm inside a test. Each instance makes a fresh temporary working folder,
 * optionally writes Settings.ini into it, and reaches the form's private fields and methods by
 * reflection. A Windows Forms timer on the UI thread answers modal windows: message boxes are
 * recorded in Messages and closed, and any other window goes to OnDialog. Open must come before
 * Get, Set, Call or Click, which all act on Form. Dispose stops the form, waits for its listener
 * threads, ends started processes and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TrxAndroidServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the real MainTRXForm in a fresh working folder (Settings.ini is read from there),
// with the stand-ins of stubs/ started as the README's start command starts them.
public class FormHarness : IDisposable
{
    /// <summary>
    /// The nearest folder above the test assembly that contains stubs.
    /// </summary>
    public static readonly string Root = FindRoot();
    /// <summary>
    /// A new GUID for each harness, so two harnesses never share a folder.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "trx-test-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Texts of the message boxes the timer closed, in the order they were seen.
    /// </summary>
    public readonly List<string> Messages = new List<string>();
    public MainTRXForm Form;
    readonly List<Process> processes = new List<Process>();
    /// <summary>
    /// Every listener thread the form has held, including ones replaced by a later Start, so Settle
    /// can wait for all of them.
    /// </summary>
    readonly List<Thread> listeners = new List<Thread>();
    readonly System.Windows.Forms.Timer catcher = new System.Windows.Forms.Timer { Interval = 50 };
    /// <summary>
    /// By default, any window other than a message box is simply closed.
    /// </summary>
    public Action<Form> OnDialog = dialog => dialog.Close();

    static FormHarness()
    {
        // Runs once, before any harness exists, so the library mapping is in place before a form
        // is made.
        MonoHost.Setup();
    }

    public FormHarness(string settings = null)
    {
        Directory.CreateDirectory(Folder);
        // The form reads and writes Settings.ini relative to the current directory. That directory
        // is process-wide, which is why the assembly attribute above runs tests one at a time.
        Directory.SetCurrentDirectory(Folder);
        if (settings != null)
        {
            // The section header is prepended, so callers pass only key=value lines.
            File.WriteAllText("Settings.ini", "[TrxAndroidServer]\n" + settings);
        }
        // message boxes and dialogs are modal: answer them from the UI thread's own timer
        catcher.Tick += (s, e) =>
        {
            // Iterates over a copy, because closing a form changes OpenForms during the loop.
            foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (open != Form && open.Visible)
                {
                    // A window with a private msgbox_text field is treated as a message box.
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(open));
                        open.Close();
                    }
                    else
                    {
                        OnDialog(open);
                    }
                }
            }
        };
        // The timer only ticks while the UI thread processes messages, that is, inside Pump or
        // inside a modal window's own loop.
        catcher.Start();
    }

    public MainTRXForm Open()
    {
        Form = new MainTRXForm();
        // Records a listener thread in case the form started one while being made.
        KeepListener();
        Form.Show();
        // Watches serialPort1 in the background, so a port opened later is pumped too.
        MonoHost.PumpSerial(Form);
        // 300 ms of messages lets the form finish showing and run its start-up work.
        Pump(() => false, 300);
        return Form;
    }

    static string FindRoot()
    {
        string dir = Path.GetDirectoryName(typeof(FormHarness).Assembly.Location);
        // If no ancestor contains stubs, GetDirectoryName eventually returns null and Path.Combine
        // throws.
        while (!Directory.Exists(Path.Combine(dir, "stubs")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    // runs the UI thread's messages until the condition holds; false on timeout
    public static bool Pump(Func<bool> until, int ms = 8000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // The condition is checked after each DoEvents, so one that already holds returns after a
        // single pass. Pump(() => false, ms) just runs messages for ms milliseconds.
        while (watch.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            if (until())
            {
                return true;
            }
            Thread.Sleep(10);
        }
        return false;
    }

    public T Get<T>(string name)
    {
        // Static is included in the flags so static fields can be read too. An unknown name makes
        // GetField return null, which ends in a NullReferenceException.
        return (T)typeof(MainTRXForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static).GetValue(Form);
    }

    public void Set(string name, object value)
    {
        typeof(MainTRXForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static).SetValue(Form, value);
    }

    public object Call(string name, params object[] args)
    {
        return typeof(MainTRXForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
    }

    public void Click(string handler)
    {
        // Handlers get a null sender. The listener is recorded afterwards because Start may have
        // made a new one.
        Call(handler, null, EventArgs.Empty);
        KeepListener();
    }

    void KeepListener()
    {
        Thread listener = Get<Thread>("thdListener");
        if (listener != null && !listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    // after Stop: let the stopped listener thread end before the next Start or the next form
    public void Settle()
    {
        // Fails the test if any listener thread is still alive after Pump's default 8 s.
        Assert.True(Pump(() => listeners.TrueForAll(t => !t.IsAlive)), "the network listener did not end");
    }

    public string Lcd
    {
        get { return Get<RichTextBox>("LCDBox").Text; }
    }

    // a stand-in from stubs/, its output gathered line by line
    public Process Start(string script, string args, List<string> output)
    {
        // -u keeps Python's output unbuffered, so lines arrive as they are printed rather than
        // when the script exits.
        Process p = Process.Start(new ProcessStartInfo("python3", "-u " + Path.Combine(Root, "stubs", script) + " " + args)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        // These handlers run on other threads while the test reads the list, so every access goes
        // through a lock on it.
        p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
        p.BeginErrorReadLine();
        p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
        p.BeginOutputReadLine();
        processes.Add(p);
        return p;
    }

    public Process StartScanner(List<string> output, string scenario = "scanner-sample.json")
    {
        Process p = Start("scanner.py", Path.Combine(Root, "stubs", scenario), output);
        // The first line of output is taken as the sign that the script is up.
        Assert.True(Pump(() => { lock (output) return output.Count > 0; }), "scanner stand-in did not start");
        return p;
    }

    public static bool Has(List<string> output, string text)
    {
        lock (output) return output.Exists(l => l.Contains(text));
    }

    public void Dispose()
    {
        catcher.Stop();
        if (Form != null)
        {
            // Stop is clicked whether or not Start ran, and listeners are allowed to end before
            // the form is closed.
            Click("btnStop_Click");
            Settle();
            Form.Close();
            Form.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();   // while the X connection lives: Mono's NotifyIcon finalizer needs it
        }
        foreach (Process p in processes)
        {
            if (!p.HasExited)
            {
                Process.Start("kill", p.Id.ToString()).WaitForExit();   // SIGTERM: the scanner removes its link
            }
            p.WaitForExit();
        }
        // Moves out of the folder before deleting it.
        Directory.SetCurrentDirectory(Path.GetTempPath());
        Directory.Delete(Folder, true);
    }
}
