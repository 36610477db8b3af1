// A plain stand-in for the video-extender devices (transmitters and receivers) that Mango drives.
// It is not a device: it keeps one record per device from the file named on its command line and
// answers the program's requests on UDP port 5306 (search, setting, reboot, 1:1 and group sessions)
// from those records, in the message layout the program reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MangoMVC.Controller;
using MangoMVC.Model;

namespace MangoDevice
{
    class StandIn
    {
        public Device record;
        public byte[] firmware = { 1, 0, 0, 0 };
        public byte[] received = new byte[DEVCONSTANTS.DEVICE_SIZE];

        /// <summary>
        /// The 96-byte record with the device's own firmware version, which Device.GetBytes leaves zero.
        /// </summary>
        public byte[] Bytes()
        {
            byte[] bytes = record.GetBytes();
            firmware.CopyTo(bytes, 82);
            return bytes;
        }
    }

    class Program
    {
        static UdpClient sock;

        static void Main(string[] args)
        {
            List<StandIn> devices = new List<StandIn>();
            foreach (string line in File.ReadAllLines(args[0]).Where(l => l.Trim() != "" && !l.StartsWith("#")))
            {
                string[] f = line.Split(',').Select(s => s.Trim()).ToArray();
                Device dev = new Device();
                dev.deviceID = Convert.ToByte(f[0], 16);
                dev.deviceName = f[1];
                dev.mac = PhysicalAddress.Parse(f[2]);
                dev.srcIP = IPAddress.Parse(f[3]);
                dev.srcPort = UInt16.Parse(f[4]);
                devices.Add(new StandIn { record = dev });
            }

            sock = new UdpClient(new IPEndPoint(IPAddress.Any, MSGCONSTANTS.CLIENTPORT));
            Console.WriteLine("ready: {0} devices on port {1}", devices.Count, MSGCONSTANTS.CLIENTPORT);

            while (true)
            {
                IPEndPoint from = null;
                byte[] data = sock.Receive(ref from);
                if (data.Length < MSGCONSTANTS.HEADER_SIZE)
                    continue;

                Header header = new Header(data.Take(MSGCONSTANTS.HEADER_SIZE).ToArray());
                byte[] body = data.Skip(MSGCONSTANTS.HEADER_SIZE).Take(header.BODYLEN).ToArray();
                foreach (StandIn dev in devices.Where(d => header.MAC.All(b => b == 0xFF)
                    || d.record.mac.GetAddressBytes().Skip(3).SequenceEqual(header.MAC)))
                {
                    Handle(dev, header, body, from);
                }
            }
        }

        static void Handle(StandIn dev, Header header, byte[] body, IPEndPoint from)
        {
            Device rec = dev.record;
            byte[] success = new BodyResponse() { RESULT = MSGCONSTANTS.SUCCESS }.GetBytes();
            string done = "";
            switch (header.CMD)
            {
                case MSGCONSTANTS.SEARCH_MC_REQ:
                    Reply(dev, MSGCONSTANTS.SEARCH_CM_RES, 0, 1, dev.Bytes(), from);
                    break;
                case MSGCONSTANTS.SETTING_MC_REQ:
                    Array.Copy(body, 0, dev.received, header.SEQ * MSGCONSTANTS.MAX_BODY_SIZE, body.Length);
                    if (header.SEQ + 1 == header.FRAG)
                    {
                        Device newRec = new Device(dev.received);
                        newRec.mac = rec.mac;
                        dev.record = newRec;
                        done = " -> new record";
                    }
                    Reply(dev, MSGCONSTANTS.SETTING_CM_RES, header.SEQ, header.FRAG, success, from);
                    break;
                case MSGCONSTANTS.REBOOT_MC_REQ:
                    Reply(dev, MSGCONSTANTS.REBOOT_CM_RES, 0, 1, success, from);
                    break;
                case MSGCONSTANTS.SESSION_CONN_MC_REQ:
                    BodySessionConn conn = new BodySessionConn(body);
                    if (conn.cmd == MSGCONSTANTS.CONNECTION)
                    {
                        rec.deviceStatus = DEVCONSTANTS.DEV_STATUS_USE;
                        rec.igmpMode = DEVCONSTANTS.IGMP_MODE_OFF;
                        rec.dstIP = conn.targetIP;
                        rec.dstPort = conn.targetPort;
                    }
                    else
                    {
                        rec.deviceStatus = DEVCONSTANTS.DEV_STATUS_NOUSE;
                    }
                    done = " " + conn;
                    Reply(dev, MSGCONSTANTS.SESSION_CONN_CM_RES, 0, 1, success, from);
                    Reply(dev, MSGCONSTANTS.SESSION_RES_CM_REP, 0, 1, dev.Bytes().Concat(success).ToArray(), from);
                    break;
                case MSGCONSTANTS.GROUP_CONN_MC_REQ:
                    BodyGroupConn grp = new BodyGroupConn(body);
                    if (grp.cmd == MSGCONSTANTS.CONNECTION)
                    {
                        rec.igmpMode = DEVCONSTANTS.IGMP_MODE_ON;
                        rec.igmpIP = IPAddress.Parse(GRPCONSTANT.IGMP_ADDR[grp.igmpGrp]);
                        rec.deviceStatus = DEVCONSTANTS.DEV_STATUS_USE;
                    }
                    else
                    {
                        rec.deviceStatus = DEVCONSTANTS.DEV_STATUS_NOUSE;
                    }
                    done = " " + grp;
                    Reply(dev, MSGCONSTANTS.GROUP_CONN_CM_RES, 0, 1, success, from);
                    break;
                case MSGCONSTANTS.SESSION_RES_MC_RES:
                    break;
                default:
                    return;
            }
            Console.WriteLine("{0} {1}: command {2} seq {3}/{4} from {5}{6}", rec.mac, dev.record.deviceName.TrimEnd('\0'),
                header.CMD, header.SEQ, header.FRAG, from, done);
        }

        /// <summary>
        /// Sends header, 14 padding bytes, then the body, as the program reads a device's message.
        /// </summary>
        static void Reply(StandIn dev, byte cmd, byte seq, byte frag, byte[] body, IPEndPoint to)
        {
            byte[] mac = dev.record.mac.GetAddressBytes();
            Header header = new Header() { CMD = cmd, SEQ = seq, FRAG = frag, BODYLEN = (UInt16)body.Length, MAC = new byte[] { mac[3], mac[4], mac[5] } };
            byte[] msg = new byte[MSGCONSTANTS.RECV_BODY_OFFSET + body.Length];
            header.GetBytes().CopyTo(msg, 0);
            body.CopyTo(msg, MSGCONSTANTS.RECV_BODY_OFFSET);
            sock.Send(msg, msg.Length, to);
        }
    }
}
