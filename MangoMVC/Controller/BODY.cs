/*
 * Wraps message bodies as ISerializable values: a device record, a one-byte result and a raw
 * fragment. Each pairs a bytes constructor for decoding with GetBytes and GetSize for encoding,
 * and the device body passes both directions on to Device.
 */
using MangoMVC.Model;
using System.Text;

namespace MangoMVC.Controller
{
    /// <summary>
    /// GetBytes needs deviceInfo to be set, and the parameterless constructor leaves it null.
    /// GetSize reports 96 bytes even when a shorter 88-byte record was decoded.
    /// </summary>
    public class BodyDeviceInfo : ISerializable
    {
        public Device deviceInfo { get; set; }

        #region constructor
        public BodyDeviceInfo()
        {
            this.deviceInfo = null;
        }
        public BodyDeviceInfo(byte[] bytes)
        {
            this.deviceInfo = new Device(bytes);
        }
        #endregion
        #region function
        public byte[] GetBytes()
        {
            return deviceInfo.GetBytes();
        }
        public int GetSize()
        {
            return DEVCONSTANTS.DEVICE_SIZE;
        }
        public override string ToString()
        {
            return string.Format("[Body] BodyDeviceInfo ");
        }
        #endregion
    }
    public class BodyResponse : ISerializable
    {
        public byte RESULT { get; set; }
        #region constructor
        public BodyResponse()
        {
            this.RESULT = 0;
        }
        /// <summary>
        /// Reads only the first byte, so the array must have at least one element; any extra bytes
        /// are ignored.
        /// </summary>
        public BodyResponse(byte[] bytes)
        {
            this.RESULT = bytes[0];
        }
        #endregion
        #region function
        public byte[] GetBytes()
        {
            byte[] bytes = new byte[GetSize()];
            bytes[0] = this.RESULT;
            return bytes;
        }
        public int GetSize()
        {
            return 1;
        }
        public override string ToString()
        {
            return string.Format("[BODY] Response RESULT : {0}", RESULT);
        }
        #endregion

    }

    public class BodyFragmentation : ISerializable
    {
        public byte[] body { get; set; }
        #region constructor
        public BodyFragmentation()
        {
            this.body = null;
        }
        /// <summary>
        /// Input larger than MSGCONSTANTS.MAX_BODY_SIZE is dropped, leaving body null, so GetSize
        /// gives 0 and GetBytes returns null. Otherwise the caller's array itself is kept, not a
        /// copy.
        /// </summary>
        public BodyFragmentation(byte[] bytes)
        {
            if (bytes.Length > MSGCONSTANTS.MAX_BODY_SIZE)
            {
                this.body = null;
                return;
            }
            this.body = bytes;
        }
        #endregion
        #region function
        public byte[] GetBytes()
        {
            return this.body;
        }
        public int GetSize()
        {
            if (this.body != null) 
                return body.Length;
            return 0;
        }
        public override string ToString()
        {
            return string.Format("[Body] fragmentation data size : {0}", GetSize());
        }
        #endregion
    }
}
