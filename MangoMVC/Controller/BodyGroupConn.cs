/*
 * Packs and unpacks a fixed 8-byte message body: a 4-byte IPv4 target address, a 2-byte big-endian
 * port, then one group byte and one command byte. The byte-array constructor and GetBytes use the
 * same layout, and GetSize gives the length both rely on.
 */
using MangoMVC.Model;
using System;
using System.Net;

namespace MangoMVC.Controller
{
    public class BodyGroupConn : ISerializable
    {
        public IPAddress targetIP { get; set; }
        public UInt16 targetPort { get; set; }
        public byte igmpGrp { get; set; }
        public byte cmd { get; set; }

        // 기본생성자
        public BodyGroupConn()
        {
            targetIP = IPAddress.Parse("0.0.0.0");
            targetPort = 0;
            igmpGrp = 0;
            cmd = 0;
        }

        public BodyGroupConn(byte[] bytes)
        {
            // Input of any length other than 8 is not parsed. Instead of throwing, the object
            // keeps the zero defaults, so it looks the same as a real all-zero body.
            if (bytes.Length != GetSize())
            {
                targetIP = IPAddress.Parse("0.0.0.0");
                targetPort = 0;
                igmpGrp = 0;
                cmd = 0;
                return;
            }

            UInt32 offset = 0;

            // Body
            byte[] ipv4 = new byte[4]; // ip 객체 바이트로 저장할 배열

            // targetIP
            Array.Copy(bytes, offset, ipv4, 0, ipv4.Length);    // 바이트 배열을 복사
            targetIP = new IPAddress(ipv4); // 바이트 배열로부터 ip 초기화
            offset += (UInt32)ipv4.Length;  // ip 바이트 배열만큼 읽음

            // targetPort
            byte[] targetPortByte = new byte[2];    // port 바이트 배열로 불러옴
            Array.Copy(bytes, offset, targetPortByte, 0, targetPortByte.Length);
            // Ports travel big-endian, so on a little-endian host the pair is swapped before
            // conversion; for example, wire bytes 1F 90 read as 0x1F90 = 8080.
            if (BitConverter.IsLittleEndian)        // 엔디안 변경
                Array.Reverse(targetPortByte);

            targetPort = BitConverter.ToUInt16(targetPortByte, 0);
            offset += 2;    // port 바이트 배열만큼 읽음

            // Offset is 6 here, so igmpGrp takes byte 6 and cmd takes byte 7.
            igmpGrp = bytes[offset++];
            cmd = bytes[offset];
        }

        public byte[] GetBytes()
        {
            byte[] tempByte = new byte[GetSize()];
            int offset = 0;

            //   Body
            // target IP
            byte[] ipBytes = targetIP.GetAddressBytes();
            // The layout assumes GetAddressBytes returns the 4 bytes of an IPv4 address, filling
            // bytes 0-3.
            Array.Copy(ipBytes, 0, tempByte, offset, ipBytes.Length);
            offset += ipBytes.Length;

            // target Port
            byte[] tempPortBytes = BitConverter.GetBytes(targetPort);
            // This is the same swap as in the constructor, so 8080 is written as 1F 90 at bytes
            // 4-5 and round-trips unchanged.
            if (BitConverter.IsLittleEndian)   // 엔디안 변경
                Array.Reverse(tempPortBytes);

            Array.Copy(tempPortBytes, 0, tempByte, offset, tempPortBytes.Length);
            offset += 2;

            tempByte[offset++] = igmpGrp;
            tempByte[offset] = cmd;

            return tempByte;
        }

        public int GetSize()
        {
            // This must equal 4+2+1+1, the layout both the constructor and GetBytes walk through.
            return 8;
        }

        public override string ToString()
        {
            return String.Format("[Body] GroupConn TargetIP : {0}, Port : {1}, IgmpGrp : {2}, CMD : {3}",
                targetIP.ToString(), targetPort, igmpGrp, cmd);
        }
    }
}
