// Stand-in for the mouse, a device these machines lack: a memory-backed HidSharp device that
// answers the feature reports as the protocol classes in HID send and read them. Point
// HID.Functions.Devices at a StubDeviceList holding it.
using System;
using System.Collections.Generic;
using System.Threading;
using HidSharp;

namespace Stubs
{
    public class StubMouse : HidDevice
    {
        /// <summary>
        /// The mouse's memory: system bytes from 0, profile p's 0x700 settings bytes from
        /// 0x100 + 0x700 * p, its macro area from 0x3000 + 0xA00 * p.
        /// </summary>
        public byte[] Memory = new byte[0x10000];
        public byte FirmwareVersion;
        /// <summary>
        /// Firmware blocks received, by block index.
        /// </summary>
        public Dictionary<int, byte[]> Firmware = new Dictionary<int, byte[]>();
        public bool Downloading, LedDemo = true, Calibrating;
        /// <summary>
        /// How often the settings were committed (0xC4 0x00).
        /// </summary>
        public int Commits;
        /// <summary>
        /// LED preview reports (0x09) received.
        /// </summary>
        public List<byte[]> Previews = new List<byte[]>();
        byte[] Reply = new byte[0x805];
        string Path;

        public StubMouse(string DevicePath, byte Version)
        {
            Path = DevicePath;
            FirmwareVersion = Version;
        }

        /// <summary>
        /// Carries out one feature report and keeps its answer for the next get-feature report.
        /// </summary>
        internal void Set(byte[] Report)
        {
            Array.Clear(Reply);
            Reply[0] = Report[0];
            Reply[1] = Report[1];
            int Address = Report[2] + Report[3] * 0x100;
            if (Report[0] == 0x0A && Report[1] == 0x10)
            {
                byte Sum = 0;
                for (int i = 3; i < 2053; i++) Sum += Report[i];
                Reply[0] = 0x0C;
                Reply[1] = (byte)(Downloading && Sum == 0 ? 0xB0 : 0xB1);
                if (Reply[1] == 0xB0) Firmware[Report[2]] = Report[4..2052];
            }
            else if (Report[0] == 0x09) Previews.Add(Report);
            else if (Report[1] == 0xDE) { Memory[Address] = Report[4]; Array.Copy(Report, Reply, 5); }
            else if (Report[1] == 0xDF) { Array.Copy(Report, Reply, 4); Reply[5] = Memory[Address]; }
            else if (Report[1] == 0xD0) Reply[5] = FirmwareVersion;
            else if (Report[1] == 0xDA)
            {
                Reply[2] = Report[2];
                Array.Copy(Memory, 0x100 + 0x700 * Report[2], Reply, 4, 0x700);
            }
            else if (Report[1] == 0xC4)
            {
                switch (Report[2])
                {
                    case 0x00: Commits++; break;
                    case 0x05: Downloading = true; break;
                    case 0x01: Downloading = false; break;
                    case 0x06: Calibrating = Report[4] == 0; break;
                    case 0x10: LedDemo = Report[3] != 0; break;
                }
            }
        }

        internal void Get(byte[] Buffer)
        {
            Array.Copy(Reply, 1, Buffer, 1, Math.Min(Reply.Length, Buffer.Length) - 1);
        }

        public override string DevicePath { get { return Path; } }
        public override int ProductID { get { return 0x0805; } }
        public override int VendorID { get { return 0x0805; } }
        public override int ReleaseNumberBcd { get { return FirmwareVersion; } }
        public override int GetMaxInputReportLength() { return 0x41; }
        public override int GetMaxOutputReportLength() { return 0x41; }
        public override int GetMaxFeatureReportLength() { return 0x805; }
        public override string GetFileSystemName() { return Path; }
        public override string GetFriendlyName() { return "Stand-in mouse"; }
        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig) { return new StubMouseStream(this); }
    }

    public class StubMouseStream : HidStream
    {
        StubMouse Mouse;

        public StubMouseStream(StubMouse mouse) : base(mouse) { Mouse = mouse; }

        public override void SetFeature(byte[] buffer, int offset, int count)
        {
            byte[] Report = new byte[Math.Max(count, 0x805)];
            Array.Copy(buffer, offset, Report, 0, count);
            lock (Mouse) Mouse.Set(Report);
        }

        public override void GetFeature(byte[] buffer, int offset, int count)
        {
            byte[] Report = new byte[count];
            Array.Copy(buffer, offset, Report, 0, count);
            lock (Mouse) Mouse.Get(Report);
            Array.Copy(Report, 0, buffer, offset, count);
        }

        /// <summary>
        /// The stand-in sends no input reports: a read times out.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            Thread.Sleep(ReadTimeout);
            throw new TimeoutException();
        }

        public override void Write(byte[] buffer, int offset, int count) { }
        public override int ReadTimeout { get; set; } = 100;
        public override int WriteTimeout { get; set; } = 100;
    }

    public class StubDeviceList : DeviceList
    {
        List<Device> Devices = new List<Device>();

        public StubDeviceList(params Device[] devices) { Devices.AddRange(devices); }

        public override IEnumerable<Device> GetAllDevices() { return Devices; }
        public override bool AreDriversBeingInstalled { get { return false; } }
    }
}
