/*
 * Checks MangoModel's derived state and MsgHandler's parsing without a controller. The model
 * helper attaches empty device, group and session handlers, and the device helper builds a Device
 * whose MAC ends in a chosen byte. The tests add devices and read back the sessions and groups the
 * model formed. receive sends a hand-built header and body over UDP to the server port on loopback
 * and returns what recvMsg parses, so the last test can pin which body lengths are read and which
 * come back null.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using MangoMVC.Controller;
using MangoMVC.Model;
using Xunit;

namespace Mango.Tests
{
    /// <summary>
    /// The rules under the jobs: how the model pairs sessions and groups, and how a device's message
    /// is read.
    /// </summary>
    public class ModelTests : TestBase
    {
        /// <summary>
        /// Handlers are attached before any addDevice, because adding devices updates devices,
        /// groups and sessions.
        /// </summary>
        private static MangoModel model()
        {
            MangoModel m = new MangoModel();
            m.attachDeviceHandler((s, e) => { });
            m.attachGroupsHandler((s, e) => { });
            m.attachSessionHandler((s, e) => { });
            return m;
        }

        /// <summary>
        /// The mac byte is the MAC's last byte; for example, mac 10 gives 00-24-FC-00-00-0A, which
        /// prints as "0024FC00000A".
        /// </summary>
        private static Device device(byte id, int mac, string src, string dst, byte status, byte igmp, string igmpIP = "0.0.0.0")
        {
            return new Device
            {
                deviceID = id,
                mac = new PhysicalAddress(new byte[] { 0x00, 0x24, 0xFC, 0x00, 0x00, (byte)mac }),
                srcIP = IPAddress.Parse(src),
                dstIP = IPAddress.Parse(dst),
                deviceStatus = status,
                igmpMode = igmp,
                igmpIP = IPAddress.Parse(igmpIP),
            };
        }

        [Fact]
        public void ASessionPairsAnInUseTransmitterAndReceiverWhoseAddressesCross()
        {
            // Only the first pair qualifies. Both are in use with IGMP off, and each one's dstIP
            // is the other's srcIP. Device 4 is not in use, and device 5 has IGMP on. Device 8
            // sends to .9 rather than back to .7, and nothing sends to device 10's .9.
            const byte USE = DEVCONSTANTS.DEV_STATUS_USE, NOUSE = DEVCONSTANTS.DEV_STATUS_NOUSE;
            const byte ON = DEVCONSTANTS.IGMP_MODE_ON, OFF = DEVCONSTANTS.IGMP_MODE_OFF;
            MangoModel m = model();
            m.addDevice(device(0x11, 1, "10.0.0.1", "10.0.0.2", USE, OFF));
            m.addDevice(device(0x12, 2, "10.0.0.2", "10.0.0.1", USE, OFF));
            m.addDevice(device(0x11, 3, "10.0.0.3", "10.0.0.4", USE, OFF));
            m.addDevice(device(0x12, 4, "10.0.0.4", "10.0.0.3", NOUSE, OFF));
            m.addDevice(device(0x11, 5, "10.0.0.5", "10.0.0.6", USE, ON));
            m.addDevice(device(0x12, 6, "10.0.0.6", "10.0.0.5", USE, OFF));
            m.addDevice(device(0x11, 7, "10.0.0.7", "10.0.0.8", USE, OFF));
            m.addDevice(device(0x12, 8, "10.0.0.8", "10.0.0.9", USE, OFF));
            m.addDevice(device(0x12, 10, "10.0.0.9", "10.0.0.10", USE, OFF));

            // The device with deviceID 0x11 becomes txDevice. getSession finds the session by the
            // receiver's MAC and returns null for device 3, which is in no session.
            Session session = Assert.Single(m.sessions);
            Assert.Equal("0024FC000001", session.txDevice.mac.ToString());
            Assert.Equal("0024FC000002", session.rxDevice.mac.ToString());
            Assert.Same(session, m.getSession("0024FC000002"));
            Assert.Null(m.getSession("0024FC000003"));
        }

        [Fact]
        public void AGroupHoldsTheDevicesInIgmpModeOnItsAddress()
        {
            MangoModel m = model();
            m.addDevice(device(0x11, 1, "10.0.0.1", "0.0.0.0", 0, DEVCONSTANTS.IGMP_MODE_ON, GRPCONSTANT.IGMP_ADDR[2]));
            m.addDevice(device(0x12, 2, "10.0.0.2", "0.0.0.0", 1, DEVCONSTANTS.IGMP_MODE_ON, GRPCONSTANT.IGMP_ADDR[2]));
            m.addDevice(device(0x12, 4, "10.0.0.4", "0.0.0.0", 0, DEVCONSTANTS.IGMP_MODE_OFF, GRPCONSTANT.IGMP_ADDR[2]));
            m.addDevice(device(0x12, 6, "10.0.0.6", "0.0.0.0", 0, DEVCONSTANTS.IGMP_MODE_ON, "225.9.9.9"));

            Assert.Equal("0024FC000001", Assert.Single(m.getGroup(2).txGroups).mac.ToString());
            Assert.Equal("0024FC000002", Assert.Single(m.getGroup(2).rxGroups).mac.ToString());
            Assert.Equal(10, m.groups.Count);
            Assert.Equal(1 + 1, m.groups.Sum(g => g.txGroups.Count + g.rxGroups.Count));
            // getGroup has no group at index MAX_GROUP_NUM.
            Assert.Null(m.getGroup(GRPCONSTANT.MAX_GROUP_NUM));
        }

        private static Message receive(MsgHandler handler, byte cmd, ushort bodyLength, byte[] body)
        {
            // The header goes at offset 0 and the body at RECV_BODY_OFFSET, with padding between.
            // BODYLEN can differ from the bytes actually sent, which the malformed cases rely on.
            byte[] msg = new byte[MSGCONSTANTS.RECV_BODY_OFFSET + body.Length];
            new Header { CMD = cmd, BODYLEN = bodyLength, MAC = new byte[] { 0, 1, 0x11 } }.GetBytes().CopyTo(msg, 0);
            body.CopyTo(msg, MSGCONSTANTS.RECV_BODY_OFFSET);
            using (UdpClient device = new UdpClient())
            {
                device.Send(msg, msg.Length, new IPEndPoint(IPAddress.Loopback, MSGCONSTANTS.SERVERPORT));
            }
            IPEndPoint from;
            return handler.recvMsg(out from);
        }

        [Fact]
        public void ReceivedMessagesAreReadAfterThePaddingAndMalformedOnesAreDropped()
        {
            MsgHandler handler = new MsgHandler();
            // Each recvMsg wait on the server socket is bounded to 2000 ms.
            handler.serverSock.ReceiveTimeout = 2000;
            Device dev = device(0x11, 0x11, "10.0.0.1", "10.0.0.2", 0, 1);
            dev.deviceName = "TX";
            dev.netmask = IPAddress.Parse("255.255.0.0");
            byte[] record = dev.GetBytes();
            try
            {
                Message answer = receive(handler, MSGCONSTANTS.SEARCH_CM_RES, 96, record);
                Device read = ((BodyDeviceInfo)answer.body).deviceInfo;
                Assert.Equal("0024FC000011", read.mac.ToString());
                Assert.Equal("10.0.0.2", read.dstIP.ToString());
                Assert.Equal("255.255.0.0", read.netmask.ToString());

                Message older = receive(handler, MSGCONSTANTS.SEARCH_CM_RES, 88, record.Take(88).ToArray());
                Assert.Equal("255.255.255.0", ((BodyDeviceInfo)older.body).deviceInfo.netmask.ToString());

                // A session report is the 96-byte record followed by one result byte, 97 in all.
                Message report = receive(handler, MSGCONSTANTS.SESSION_RES_CM_REP, 97, record.Concat(new byte[] { 1 }).ToArray());
                Assert.Equal(1, ((BodySessionResultRep)report.body).result);

                // Null results: a BODYLEN of 96 with only 50 bytes sent, 50 bytes even when
                // BODYLEN agrees, a 2-byte reboot answer and a 1-byte group answer.
                Assert.Null(receive(handler, MSGCONSTANTS.SEARCH_CM_RES, 96, record.Take(50).ToArray()));
                Assert.Null(receive(handler, MSGCONSTANTS.SEARCH_CM_RES, 50, record.Take(50).ToArray()));
                Assert.Null(receive(handler, MSGCONSTANTS.REBOOT_CM_RES, 2, new byte[] { 0, 0 }));
                Assert.Null(receive(handler, MSGCONSTANTS.GROUP_CONN_CM_RES, 1, new byte[] { 0 }));
            }
            finally
            {
                // Closing frees the server port, which later tests bind again.
                handler.msgHandlerClose();
            }
        }
    }
}
