// Stand-in for the Bluetooth stack and radio of 32feet.NET (InTheHand.Net), which no registry here
// serves. Only the members PriviRex calls. The devices in range are read from a text file, one
// device a line: address (12 hex digits), class of device (hex), PIN, name. The file is named by
// the BLUETOOTH_DEVICES environment variable, else bluetooth-devices.txt in the current folder.
// Pairing is recorded in the registry keys Windows writes and PriviRex reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private readonly ulong value;

        internal BluetoothAddress(ulong value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString("X12");
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public class ClassOfDevice
    {
        private readonly uint value;

        internal ClassOfDevice(uint value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString("X");
        }
    }

    public static class BluetoothSecurity
    {
        internal const string PairedKey = @"SYSTEM\CurrentControlSet\Control\DeviceClasses\{00f40965-e89d-4487-9890-87c3abb211f4}";
        internal const string PortKey = @"SYSTEM\ControlSet001\Enum\BTHENUM\{00001101-0000-1000-8000-00805f9b34fb}_VID&000205ac_PID&0239";

        /// <summary>
        /// Pairs when the device is in range and the PIN is its own, and records the pairing with
        /// the next free COM port.
        /// </summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            Sockets.BluetoothDeviceInfo info = Sockets.BluetoothClient.InRange().FirstOrDefault(d => d.DeviceAddress.ToString() == device.ToString());
            if (info == null || info.Pin != pin)
            {
                return false;
            }
            string key = device.ToString();
            using (RegistryKey paired = Registry.LocalMachine.CreateSubKey(PairedKey + @"\" + key + @"\#\Device Parameters"))
            {
                paired.SetValue("FriendlyName", info.DeviceName);
            }
            using (RegistryKey ports = Registry.LocalMachine.CreateSubKey(PortKey))
            {
                var used = new HashSet<string>(ports.GetSubKeyNames().Select(k => ports.OpenSubKey(k + @"\Device Parameters")?.GetValue("PortName") as string));
                int n = 3;
                while (used.Contains("COM" + n))
                {
                    n++;
                }
                using (RegistryKey port = ports.CreateSubKey(key + @"\Device Parameters"))
                {
                    port.SetValue("Bluetooth_UniqueID", "{00001101-0000-1000-8000-00805f9b34fb}#" + key);
                    port.SetValue("PortName", "COM" + n);
                }
            }
            return true;
        }

        internal static bool IsPaired(BluetoothAddress device)
        {
            using (RegistryKey port = Registry.LocalMachine.OpenSubKey(PortKey + @"\" + device + @"\Device Parameters"))
            {
                return port?.GetValue("Bluetooth_UniqueID") is string id && id.Contains(device.ToString());
            }
        }
    }
}

namespace InTheHand.Net.Sockets
{
    using InTheHand.Net.Bluetooth;

    public class BluetoothDeviceInfo
    {
        internal string Pin;

        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            DeviceAddress = address;
            BluetoothDeviceInfo known = BluetoothClient.InRange().FirstOrDefault(d => d.DeviceAddress.ToString() == address.ToString());
            DeviceName = known?.DeviceName ?? address.ToString();
            ClassOfDevice = known?.ClassOfDevice ?? new ClassOfDevice(0);
        }

        internal BluetoothDeviceInfo(BluetoothAddress address, ClassOfDevice classOfDevice, string pin, string name)
        {
            DeviceAddress = address;
            ClassOfDevice = classOfDevice;
            Pin = pin;
            DeviceName = name;
        }

        public string DeviceName { get; }

        public BluetoothAddress DeviceAddress { get; }

        public ClassOfDevice ClassOfDevice { get; }

        public bool Authenticated
        {
            get { return BluetoothSecurity.IsPaired(DeviceAddress); }
        }
    }

    public class BluetoothClient
    {
        /// <summary>
        /// Like Windows while a radio is present, makes sure the paired-devices class key exists.
        /// </summary>
        public BluetoothClient()
        {
            Registry.LocalMachine.CreateSubKey(BluetoothSecurity.PairedKey).Close();
        }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            return InRange().ToArray();
        }

        public void Close()
        {
        }

        internal static IEnumerable<BluetoothDeviceInfo> InRange()
        {
            string file = Environment.GetEnvironmentVariable("BLUETOOTH_DEVICES") ?? "bluetooth-devices.txt";
            if (!File.Exists(file))
            {
                yield break;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Trim().Split(new[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 4 && !f[0].StartsWith("#"))
                {
                    yield return new BluetoothDeviceInfo(new BluetoothAddress(Convert.ToUInt64(f[0], 16)),
                        new ClassOfDevice(Convert.ToUInt32(f[1], 16)), f[2], f[3].Trim());
                }
            }
        }
    }
}
