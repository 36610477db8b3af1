/*
 * Defines the fixed binary record that describes one device and the code values it carries. Device
 * decodes a 96-byte record, or an 88-byte form without DVI, audio and netmask, field by field at a
 * running offset. GetBytes writes the same layout back in the same order, always at 96 bytes.
 * Ports travel big-endian and addresses as raw bytes.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
namespace MangoMVC.Model
{
    public  class DEVCONSTANTS
    {
        #region device constant
        /// <summary>
        /// Each _TX code here is odd and each _RX code is even; the model splits devices into its
        /// tx and rx lists by the parity of deviceID.
        /// </summary>
        public const byte DEV_TYPE_NONE = 0x0;
        public const byte DEV_QMS3300_TX = 0x11;
        public const byte DEV_QMS3300_RX = 0x12;

        public const byte DEV_QMS3303_TX = 0x13;
        public const byte DEV_QMS3303_RX = 0x14;

        public const byte DEV_QMS3305_TX = 0x15;
        public const byte DEV_QMS3305_RX = 0x16;

        public const byte DEV_QMS3107_TX = 0x31;
        public const byte DEV_QMS3107_RX = 0x32;

        public const byte DEV_QMS3108_TX = 0x33;
        public const byte DEV_QMS3108_RX = 0x34;

        public const byte DEV_QMS3110_TX = 0x35;
        public const byte DEV_QMS3110_RX = 0x36;

        public const byte DEV_QMS3129_TX = 0x37;
        public const byte DEV_QMS3129_RX = 0x38;

        public const byte DEV_SFC1200_TX = 0x39;
        public const byte DEV_SFC1200_RX = 0x3A;

        //device using status
        public const byte DEV_STATUS_USE = 0x0;
        /// <summary>
        /// In these flags, and in the USB, DVI and audio flags below, 0 means in use or on and 1
        /// means not. The operation mode reverses this, using 1 for automatic.
        /// </summary>
        public const byte DEV_STATUS_NOUSE = 0x1;
        // group mode 
        public const byte IGMP_MODE_ON = 0x0;
        public const byte IGMP_MODE_OFF = 0x1;
 
        // operation mode
        public const byte DEV_OP_AUTO = 0x1;
        public const byte DEV_OP_MANUAL = 0x0;
 
        //device control
        // usb
        public const byte DEV_USB_USE = 0x0;
        public const byte DEV_USB_NOUSE = 0x01;
        //dvi
        public const byte DEV_DVI_USE = 0x0;
        public const byte DEV_DVI_NOUSE = 0x1;
        //audio
        public const byte DEV_AUDIO_USE = 0x0;
        public const byte DEV_AUDIO_NOUSE = 0x1;

        /// <summary>
        /// Sixteen ascending entries ending in 255, which is also the shaping value a new Device
        /// starts with.
        /// </summary>
        public static readonly byte[] SHAPING_TABLE = { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 60, 70, 80, 90, 100, 255 };

        //device constant sizes
        public const int MAX_DEV_NAME_SIZE = 50;
        public const int MAX_FIRM_SIZE = 4;
        /// <summary>
        /// 88 and 96 are the two record lengths Device accepts. The difference is the DVI flag, the
        /// audio flag and the 4-byte netmask, plus two reserved bytes that only GetBytes writes.
        /// </summary>
        public const int PRE_DEVICE_SIZE = 88;
        public const int DEVICE_SIZE = 96;
        #endregion

    }
    

    /// <summary>
    /// Byte layout shared by both directions: ID at 0, name 1 to 50, status 51, IGMP mode 52,
    /// operation mode 53, MAC 54 to 59, then source, group, gateway and IGMP addresses at 60, 64,
    /// 68 and 72. Ports follow at 76 and 78, QP at 80, GOP 81, firmware 82 to 85, USB 86 and
    /// shaping 87. The 96-byte form adds DVI at 88, audio 89, netmask 90 to 93 and reserved bytes
    /// 94 and 95.
    /// </summary>
    public class Device:ISerializable
    {
 
		public byte deviceID { get; set; }
        private string _deviceName;
        /// <summary>
        /// Values over 25 characters are ignored and the old name stays. Exactly 25 UTF-16
        /// characters fill the 50-byte name field, and a null value throws on Length.
        /// </summary>
        public string deviceName
        {
            set {
                if (value.Length <= 25)
                    this._deviceName = value;
            }
            get { return this._deviceName; }
        }
        public byte deviceStatus { get; set; }
        public byte igmpMode { get; set; }
        public byte deviceMode { get; set; }
        public PhysicalAddress mac { get; set; }

		public IPAddress srcIP { get; set; } // host ip
		public IPAddress dstIP { get; set; } // group ip
		public IPAddress gwIP { get; set; } // gateway ip
		public IPAddress igmpIP { get; set; } // igmp ip
		public UInt16 srcPort { get; set; }
		public UInt16 dstPort { get; set; }

		public Byte QP { get; set; }
        public Byte GOP { get; set; }
        
        public string firmVersion { get; set; }
        public byte usb_flag { get; set; }
        public byte shaping { get; set; }

		public byte dvi_flag { get; set; }
		public byte audio_flag { get; set; }
		public IPAddress netmask { get; set; }

		public byte reserved0 { get; set; }
		public byte reserved1 { get; set; }

		public IPAddress publicSrcIP { get; set; }


        #region CONSTRUCTOR
        public Device()
        {
            this.deviceID = 0;
            this.deviceName = "unknow device";
            this.deviceStatus = DEVCONSTANTS.DEV_STATUS_NOUSE;
            this.igmpMode = DEVCONSTANTS.IGMP_MODE_OFF;
            this.deviceMode = DEVCONSTANTS.DEV_OP_AUTO;
            this.mac = PhysicalAddress.Parse("00-00-00-00-00-00");
            this.srcIP = IPAddress.Parse("0.0.0.0");
            this.dstIP = IPAddress.Parse("0.0.0.0");
            this.gwIP = IPAddress.Parse("0.0.0.0");
            this.igmpIP = IPAddress.Parse("0.0.0.0");
            this.srcPort = 0;
            this.dstPort = 0;
            this.QP = 0;
            this.GOP = 0;
            this.firmVersion = "0.0.0.0";
            this.usb_flag = DEVCONSTANTS.DEV_USB_NOUSE;
            this.shaping = 255;
			this.dvi_flag = DEVCONSTANTS.DEV_DVI_NOUSE;
			this.audio_flag = DEVCONSTANTS.DEV_AUDIO_NOUSE;
			this.netmask = IPAddress.Parse("0.0.0.0");
			this.reserved0 = 255;
			this.reserved1 = 255;
            this.publicSrcIP = IPAddress.Parse("0.0.0.0");
        }

        public Device(byte[] bytes)
        {
            int offset = 0;
            // Any other length returns at once, leaving every property at its type default,
            // including a null name and null addresses.
            if (bytes.Length != DEVCONSTANTS.DEVICE_SIZE&&bytes.Length != DEVCONSTANTS.PRE_DEVICE_SIZE)
            {
                return;
            }
            this.deviceID = bytes[offset++];
			
			byte[] b_name = new byte[DEVCONSTANTS.MAX_DEV_NAME_SIZE];
			Array.Copy(bytes, offset, b_name, 0, b_name.Length);
			// UTF-16 decoding of all 50 bytes always yields 25 characters, so the setter accepts
			// the result, but trailing zero bytes stay in the string as NUL characters.
			this.deviceName = Encoding.Unicode.GetString(b_name);
			offset += b_name.Length;
			
			this.deviceStatus = bytes[offset++];
			this.igmpMode = bytes[offset++];
			this.deviceMode = bytes[offset++];
			
			byte[] mac_tmp = new byte[6];
			Array.Copy(bytes, offset, mac_tmp, 0, mac_tmp.Length);
			this.mac = new PhysicalAddress(mac_tmp);	
			offset += mac_tmp.Length;
			
			byte[] ip_tmp = new byte[4];
			Array.Copy(bytes, offset, ip_tmp, 0, ip_tmp.Length);
			this.srcIP = new IPAddress(ip_tmp);			
			offset += ip_tmp.Length;
			
			Array.Copy(bytes, offset, ip_tmp, 0, ip_tmp.Length);
			this.dstIP = new IPAddress(ip_tmp);			
			offset += ip_tmp.Length;
			
			Array.Copy(bytes, offset, ip_tmp, 0, ip_tmp.Length);
			this.gwIP = new IPAddress(ip_tmp);			
			offset += ip_tmp.Length;
			
			Array.Copy(bytes, offset, ip_tmp, 0, ip_tmp.Length);
			this.igmpIP = new IPAddress(ip_tmp);			
			offset += ip_tmp.Length;
			
			byte[] port_tmp = new byte[2];
			Array.Copy(bytes, offset, port_tmp, 0, port_tmp.Length);
			// Ports are big-endian in the record. For example, bytes 0x13 0x8C give 5004, which
			// BitConverter reads correctly on a little-endian host only after the reversal.
			if (BitConverter.IsLittleEndian) Array.Reverse(port_tmp);
			this.srcPort = BitConverter.ToUInt16(port_tmp, 0);			
			offset += 2;
			
			Array.Copy(bytes, offset, port_tmp, 0, port_tmp.Length);
			if (BitConverter.IsLittleEndian) Array.Reverse(port_tmp);
			this.dstPort = BitConverter.ToUInt16(port_tmp, 0);			
			offset += 2;
			
			this.QP = bytes[offset++];
			this.GOP = bytes[offset++];
			// The four single bytes become a dotted string; bytes 1, 2, 0, 7 give 1.2.0.7.
			this.firmVersion = $"{bytes[offset]}.{bytes[offset+1]}.{bytes[offset+2]}.{bytes[offset+3]}";
			offset += DEVCONSTANTS.MAX_FIRM_SIZE;
			this.usb_flag = bytes[offset++];
            this.shaping = bytes[offset++];
            if (bytes.Length == DEVCONSTANTS.DEVICE_SIZE)
            {
                this.dvi_flag = bytes[offset++];
                this.audio_flag = bytes[offset++];

                byte[] tmpByte = new byte[4];
                Array.Copy(bytes, offset, tmpByte, 0, tmpByte.Length);
                this.netmask = new IPAddress(tmpByte);
                offset += tmpByte.Length;
            }
            else
            {
                this.dvi_flag = DEVCONSTANTS.DEV_DVI_NOUSE;
                this.audio_flag = DEVCONSTANTS.DEV_AUDIO_USE;
                this.netmask = IPAddress.Parse("255.255.255.0");
            }
            // The reserved bytes of a 96-byte record are not read, and publicSrcIP is not part of
            // the record, so all three take fixed values.
            this.reserved0 = 255;
            this.reserved1 = 255;
            this.publicSrcIP = IPAddress.Parse("0.0.0.0");
        }

        #endregion
        #region function
        public byte[] GetBytes()
        {
			byte[] bytes = new byte[GetSize()];
			int offset = 0;
			
			bytes[offset++] = this.deviceID;
			
			// A name shorter than 25 characters leaves the rest of its 50-byte slot zero, while
			// the offset still moves a full 50 bytes; a 13-character name fills only 26.
			byte[] tmp = Encoding.Unicode.GetBytes(this.deviceName);
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += DEVCONSTANTS.MAX_DEV_NAME_SIZE;
			
			bytes[offset++] = this.deviceStatus;
			bytes[offset++] = this.igmpMode;
            bytes[offset++] = this.deviceMode;

			// These copies take a 6-byte MAC and 4-byte IPv4 addresses, which keeps each field at
			// the offsets the decoding constructor reads.
			tmp = this.mac.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = this.srcIP.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = this.dstIP.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = this.gwIP.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = this.igmpIP.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = BitConverter.GetBytes(this.srcPort);
			if(BitConverter.IsLittleEndian) Array.Reverse(tmp);
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			tmp = BitConverter.GetBytes(this.dstPort);
			if(BitConverter.IsLittleEndian) Array.Reverse(tmp);
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;
			
			bytes[offset++] = this.QP;
			bytes[offset++] = this.GOP;
			// The firmware slot is written as four zero bytes; firmVersion itself is not encoded.
			bytes[offset++] = 0;
			bytes[offset++] = 0;
			bytes[offset++] = 0;
			bytes[offset++] = 0;
			bytes[offset++] = this.usb_flag;
			bytes[offset++] = this.shaping;

			bytes[offset++] = this.dvi_flag;
			bytes[offset++] = this.audio_flag;

			tmp = this.netmask.GetAddressBytes();
			Array.Copy(tmp, 0, bytes, offset, tmp.Length);
			offset += tmp.Length;

			bytes[offset++] = this.reserved0;
			bytes[offset] = this.reserved1;

			return bytes;
        }
        public int GetSize()
        {
            return DEVCONSTANTS.DEVICE_SIZE;
        }
        public IPAddress getSendIp()
        {
            if(!publicSrcIP.Equals(IPAddress.Parse("0.0.0.0")))
            {
                return publicSrcIP;
            }
            return srcIP;
        }
        #endregion
    }

}
