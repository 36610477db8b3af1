// The MangoMVC library's example: a caller that reaches devices by unicast through MangoUController.
// Usage: mono MangoU.exe ADDRESS [ADDRESS ...]
using System;
using System.Net;
using System.Threading;
using MangoMVC.Controller;
using MangoMVC.Model;
using MangoMVC.View;

namespace MangoU
{
    /// <summary>
    /// The view the caller hands in: it prints the notices and the device count.
    /// </summary>
    class ConsoleView : IMainView
    {
        /// <summary>
        /// These are empty: this view reads the model only through the sender passed to
        /// updateDevices.
        /// </summary>
        public void setController(IMangoController cont) { }
        public void setModel(IMangoModel model) { }

        public void updateDevices(IMangoModel sender, ModelEventArgs e)
        {
            // Each call prints the current count, so it can print several times as answers come
            // in.
            Console.WriteLine("devices: {0}", ((MangoModel)sender).devices.Count);
        }
        public void updateGroups(IMangoModel sender, ModelEventArgs e) { }
        public void updateSessions(IMangoModel sender, ModelEventArgs e) { }
        public void updateDevIpList(IMangoModel sender, ModelEventArgs e) { }

        public void settingResultNotify(bool result) { Console.WriteLine("setting: {0}", result ? "success" : "fail"); }
        public void rebootResultNotify(bool result) { Console.WriteLine("reboot: {0}", result ? "success" : "fail"); }
        public void sessionResultNotify(bool result) { Console.WriteLine("session: {0}", result ? "success" : "fail"); }
    }

    class Program
    {
        static void Main(string[] args)
        {
            MangoModel model = new MangoModel();
            MangoUController controller = new MangoUController(new ConsoleView(), model);

            foreach (string address in args)
            {
                // IPAddress.Parse throws a FormatException on a malformed argument, ending the
                // program before any search.
                model.addDevIpList(IPAddress.Parse(address));
            }

            controller.btnSearchHandler();
            // The device list below is read after this fixed three-second pause, leaving time for
            // the devices to answer.
            Thread.Sleep(3000);

            foreach (Device dev in model.devices)
            {
                // The name is trimmed of trailing NUL characters, the padding of its fixed-width
                // field.
                Console.WriteLine("{0} {1} srcIP {2} publicSrcIP {3}", dev.mac, dev.deviceName.TrimEnd('\0'), dev.srcIP, dev.publicSrcIP);
            }

            // The controller is ended before Main returns.
            controller.applicationExit();
        }
    }
}
