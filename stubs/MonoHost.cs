// Host shim for running TrxAndroidServer under Mono on Linux; not part of the program (see README.md).
// It maps gdi32.dll to the gdi32 stand-in (libgdi32.so) and, since Mono 6.8 never raises
// SerialPort.DataReceived, starts MonoSerialPump for MainTRXForm's serial port each time it is opened.
// Main runs the program's own Main: the real MainTRXForm, nothing of its own.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TrxAndroidServer;

public static class MonoHost
{
    [DllImport("__Internal")]
    static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

    public static void Setup()
    {
        if (MonoSerialPump.IsMono)
        {
            mono_dllmap_insert(IntPtr.Zero, "gdi32.dll", null, "libgdi32.so", null);
        }
    }

    public static void PumpSerial(Form form)
    {
        FieldInfo field = form.GetType().GetField("serialPort1", BindingFlags.Instance | BindingFlags.NonPublic);
        new Thread(() =>
        {
            bool pumping = false;
            while (!form.IsDisposed)
            {
                SerialPort port = (SerialPort)field.GetValue(form);
                bool open = port != null && port.IsOpen;
                if (open && !pumping)
                {
                    MonoSerialPump.Start(port);
                }
                pumping = open;
                Thread.Sleep(20);
            }
        }) { IsBackground = true, Name = "MonoHost serial watch" }.Start();
    }

    [STAThread]
    static void Main()
    {
        Setup();
        EventHandler first = null;
        first = (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainTRXForm)   // not a message box shown while it is being made (Auto Start)
                {
                    Application.Idle -= first;
                    PumpSerial(form);
                }
            }
        };
        Application.Idle += first;
        typeof(MainTRXForm).Assembly.EntryPoint.Invoke(null, null);
    }
}
