using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using HidSharp;

namespace ElbeDex
{
    /// <summary>
    /// The program's start: UILib.App with one MainWindow.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new UILib.App().Run(new MainWindow());
        }
    }

    /// <summary>
    /// Hosts MainUserControl for the mouse that HID.Functions finds (the interface with 0x805-byte
    /// feature reports). It hands the control the mouse's input reports, read on a background
    /// thread, and the keyboard and mouse raw input of the system, as RawData lists: [0] size and
    /// type (0 mouse, 1 keyboard, 2 HID), [1] a keyboard's make code, flags and virtual key, [2] a
    /// mouse's button flags and wheel delta, [3] the HID report, report id first.
    /// </summary>
    public class MainWindow : Window
    {
        MainUserControl Control;
        HidDevice Mouse;

        public MainWindow()
        {
            Title = "ElbeDex";
            Width = 1280;
            Height = 800;
            Mouse = Functions.Devices.GetHidDevices().FirstOrDefault(d => d.GetMaxFeatureReportLength() == 0x805);
            if (Mouse == null)
            {
                Content = new TextBlock { Text = "No mouse found.", Margin = new Thickness(20) };
                return;
            }
            Control = new MainUserControl();
            Control.SetDevicePath(Mouse.DevicePath.ToLower(), Mouse.ReleaseNumberBcd, Changed => Title = Changed ? "ElbeDex *" : "ElbeDex");
            Content = Control;
            new Thread(ReadReports) { IsBackground = true }.Start();
            SourceInitialized += (s, e) => ListenRawInput();
        }

        static ArrayList[] RawData(int Type, int Size)
        {
            return new ArrayList[] { new ArrayList { Size, Type }, new ArrayList(), new ArrayList(), new ArrayList(new byte[64]) };
        }

        void ReadReports()
        {
            HidStream Stream;
            if (!Mouse.TryOpen(out Stream)) return;
            Stream.ReadTimeout = Timeout.Infinite;
            while (true)
            {
                byte[] Report;
                try { Report = Stream.Read(); }
                catch (TimeoutException) { continue; }
                catch (Exception) { return; }
                ArrayList[] Raw = RawData(2, Report.Length);
                for (int i = 0; Report.Length > i && Raw[3].Count > i; i++) Raw[3][i] = Report[i];
                Dispatcher.BeginInvoke(new Action(() => Control.GetHIDRawData(Raw, Mouse.DevicePath)));
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        struct RAWINPUTDEVICE { public ushort UsagePage, Usage; public uint Flags; public IntPtr Target; }

        [DllImport("user32.dll")]
        static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] Devices, uint Count, uint Size);

        [DllImport("user32.dll")]
        static extern uint GetRawInputData(IntPtr RawInput, uint Command, byte[] Data, ref uint Size, uint HeaderSize);

        /// <summary>
        /// Registers for the keyboard's and mouse's raw input, also while the window is in the
        /// background (RIDEV_INPUTSINK), and passes each event on as it arrives (WM_INPUT).
        /// </summary>
        void ListenRawInput()
        {
            HwndSource Source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            RAWINPUTDEVICE[] Devices = {
                new RAWINPUTDEVICE { UsagePage = 1, Usage = 2, Flags = 0x100, Target = Source.Handle },
                new RAWINPUTDEVICE { UsagePage = 1, Usage = 6, Flags = 0x100, Target = Source.Handle } };
            RegisterRawInputDevices(Devices, 2, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
            Source.AddHook(RawInput);
        }

        IntPtr RawInput(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != 0x00FF) return IntPtr.Zero;
            uint HeaderSize = (uint)(8 + 2 * IntPtr.Size), Size = 0;
            GetRawInputData(lParam, 0x10000003, null, ref Size, HeaderSize);
            byte[] Data = new byte[Size];
            if (GetRawInputData(lParam, 0x10000003, Data, ref Size, HeaderSize) != Size) return IntPtr.Zero;
            int Type = BitConverter.ToInt32(Data, 0), At = (int)HeaderSize;
            ArrayList[] Raw = RawData(Type, (int)Size);
            if (Type == 1) Raw[1].AddRange(new int[] { BitConverter.ToUInt16(Data, At), BitConverter.ToUInt16(Data, At + 2), BitConverter.ToUInt16(Data, At + 6) });
            else if (Type == 0) Raw[2].AddRange(new int[] { BitConverter.ToUInt16(Data, At + 4), BitConverter.ToInt16(Data, At + 6) });
            else return IntPtr.Zero;
            Control.GetHIDRawData(Raw, "");
            return IntPtr.Zero;
        }
    }
}
