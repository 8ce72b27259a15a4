using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GatewaySvc;
using Xunit;

namespace GatewaySvc.Tests
{
    /// <summary>
    /// A socat pty pair: the program's side is A, the other end B, where the device stand-in
    /// (stubs/GatewayDevice) may run.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        /// <summary>
        /// A directory per pair keeps one pair's A and B link paths from clashing with another's.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("gw").FullName;
        private readonly Process _socat;
        private Process _device;

        public string A { get { return Path.Combine(_dir, "A"); } }
        public string B { get { return Path.Combine(_dir, "B"); } }

        public PtyPair()
        {
            _socat = Process.Start("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B);
            // socat creates the links after it starts, so this waits at most 100 × 50 ms = 5 s for
            // both to exist.
            for (int i = 0; i < 100 && !(File.Exists(A) && File.Exists(B)); i++) Thread.Sleep(50);
        }

        /// <summary>
        /// Starts the stand-in on B and waits for its first line, printed once its port is open.
        /// </summary>
        public void StartDevice(string options)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GatewayDevice.dll") + " " + B + " " + options);
            info.RedirectStandardOutput = true;
            _device = Process.Start(info);
            _device.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // _device stays null when StartDevice was never called.
            if (_device != null) _device.Kill();
            _socat.Kill();
            Directory.Delete(_dir, true);
        }
    }

    public class PortTestTests
    {
        private const string Success = "\tРезультат: Успех";
        private const string Failure = "\tРезультат: Провал";

        [Fact]
        public void UsbTestAgainstTheDeviceSucceedsAndNumberingGoesOn()
        {
            using (PtyPair pair = new PtyPair())
            {
                pair.StartDevice("");
                Test test = new Test { Type = (byte)TestType.USB };
                test.StartTest(pair.A, 19200);
                // A second run on the same Test is numbered 2, so numbering carries on within one
                // instance's log.
                test.StartTest(pair.A, 19200);
                Assert.Equal(new[] { "1. Проверка функционирования USB-порта:", Success, "2. Проверка функционирования USB-порта:", Success }, test.TestLog);
            }
        }

        [Fact]
        public void UsbTestWithNothingOnTheOtherEndFailsAndNoPortLogsNothing()
        {
            using (PtyPair pair = new PtyPair())
            {
                Test test = new Test { Type = (byte)TestType.USB };
                // An empty port name logs nothing and does not advance the numbering, since the
                // next run is numbered 1.
                test.StartTest("", 19200);
                Assert.Empty(test.TestLog);
                test.StartTest(pair.A, 19200);
                Assert.Equal(new[] { "1. Проверка функционирования USB-порта:", Failure }, test.TestLog);
            }
        }

        [Fact]
        public void Rs485Test12ReceivesTheDevicesFrame()
        {
            using (PtyPair pair = new PtyPair())
            {
                pair.StartDevice("--rs485-1");
                Test test = new Test { Type = (byte)TestType.RS485_1_2 };
                test.StartTest(pair.A, 19200);
                Assert.Equal(new[] { "1. Проверка функционирования порта RS485-1 (RS485-2):", Success }, test.TestLog);
            }
        }
    }
}
