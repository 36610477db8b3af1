/*
 * Packs and unpacks a fixed 7-byte body: a 4-byte IPv4 target address, a 2-byte big-endian port
 * and a command byte. It is the group body's layout without the group byte, so cmd sits at byte 6.
 */
using MangoMVC.Model;
using System;
using System.Net;

namespace MangoMVC.Controller
{
    public class BodySessionConn : ISerializable
    {
        public IPAddress targetIP { get; set; }
        public UInt16 targetPort { get; set; }
        public byte cmd { get; set; }

        // 기본생성자
        public BodySessionConn()
        {
            targetIP = IPAddress.Parse("0.0.0.0");
            targetPort = 0;
            cmd = 0;
        }

        public BodySessionConn(byte[] bytes)
        {
            // The check uses the literal 7 rather than GetSize, so the two must change together.
            // Any other length leaves the zero defaults in place.
            if (bytes.Length != 7)
            {
                targetIP = IPAddress.Parse("0.0.0.0");
                targetPort = 0;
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
            // On a little-endian host the port bytes are reversed, so wire bytes 00 50 become
            // 0x0050 = 80.
            if (BitConverter.IsLittleEndian)        // 엔디안 변경
                Array.Reverse(targetPortByte);

            targetPort = BitConverter.ToUInt16(targetPortByte, 0);
            offset += 2;    // port 바이트 배열만큼 읽음

            // Offset is 6 here, the last byte of the body.
            cmd = bytes[offset];
        }

        public byte[] GetBytes()
        {
            byte[] tempByte = new byte[GetSize()];
            int offset = 0;

            //   Body
            // target IP
            byte[] ipBytes = targetIP.GetAddressBytes();
            // This assumes a 4-byte IPv4 address; tempByte has room for exactly 4 address bytes
            // before the port.
            Array.Copy(ipBytes, 0, tempByte, offset, ipBytes.Length);
            offset += ipBytes.Length;

            // target Port
            byte[] tempPortBytes = BitConverter.GetBytes(targetPort);
            if (BitConverter.IsLittleEndian)   // 엔디안 변경
                Array.Reverse(tempPortBytes);

            Array.Copy(tempPortBytes, 0, tempByte, offset, tempPortBytes.Length);
            offset += 2;

            // cmd fills byte 6, completing 4+2+1 = 7 bytes.
            tempByte[offset] = cmd;

            return tempByte;
        }

        public int GetSize()
        {
            return 7;
        }

        public override string ToString()
        {
            return String.Format("[Body] SessionConn TargetIP : {0}, Port : {1}, CMD : {2}",
                targetIP.ToString(), targetPort, cmd);
        }
    }
}
