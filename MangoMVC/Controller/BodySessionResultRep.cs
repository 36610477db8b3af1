/*
 * Wraps a Device record followed by one result byte, which the field comment gives as 0 for OK and
 * 1 for Fail. The device block is every byte except the last.
 */
using MangoMVC.Model;
using System;

namespace MangoMVC.Controller
{
    public class BodySessionResultRep : ISerializable
    {
        public Device deviceInfo { get; set; }
        public byte result { get; set; } // 0 : OK, 1 : Fail

        // 기본생성자
        public BodySessionResultRep()
        {
            deviceInfo = null;
            result = 0;
        }

        public BodySessionResultRep(byte[] bytes)
        {
            // Accepts 97 or 89 bytes, giving a 96- or 88-byte device block. Any other length
            // leaves deviceInfo null, which the controller checks before use.
            if (bytes.Length != 97 && bytes.Length != 89)
            {
                deviceInfo = null;
                result = 0;
                return;
            }

            byte[] deviceBytes = new byte[bytes.Length - 1];
            // device로 읽어들임.
            Array.Copy(bytes, 0, deviceBytes, 0, deviceBytes.Length);
            deviceInfo = new Device(deviceBytes);

            // The result is the byte right after the device block, for example index 96 for a
            // 97-byte body.
            result = bytes[deviceBytes.Length];
        }

        public byte[] GetBytes()
        {
            // bytes return
            byte[] tempByte = new byte[GetSize()];

            // deviceInfo must be set here, and the result byte goes right after however many bytes
            // the device writes.
            byte[] deviceBytes = deviceInfo.GetBytes();
            Array.Copy(deviceBytes, 0, tempByte, 0, deviceBytes.Length);
            tempByte[deviceBytes.Length] = result;

            return tempByte;
        }

        public int GetSize()
        {
            // GetBytes allocates this fixed 97 bytes, while the constructor also accepts the
            // 89-byte form.
            return 97;
        }

        public override string ToString()
        {
            return String.Format("[Body] SessionResultRep deviceInfo, RESULT : {0}",
                result);
        }
    }
}
