using System;
using MangoMVC.Model;

namespace MangoMVC.Controller
{
    /// <summary>
    /// 메시지 헤더 클래스
    /// </summary>
    public class Header : ISerializable
    {
        /// <summary>
        /// 명령 문자열
        /// </summary>
        public byte CMD { get; set; }

        /// <summary>
        /// 시퀀스번호
        /// </summary>
        public byte SEQ { get; set; }

        /// <summary>
        /// 프레그먼트 수
        /// </summary>
        public byte FRAG { get; set; }

        /// <summary>
        /// 바디 크기
        /// </summary>
        public UInt16 BODYLEN { get; set; }

        /// <summary>
        /// 대상 MAC 값
        /// </summary>
        private byte[] _mac;

        /// <summary>
        /// 대상 MAC (앞 3byte [0x00, 0x24, 0xFC]의 값 제외)
        /// </summary>
        public byte[] MAC
        {
            get
            {
                return _mac;
            }

            set
            {
                if (value.Length != MSGCONSTANTS.HEADER_MAC_SIZE)
                {
                    return;
                }
                _mac = value;
            }
        }

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public Header()
        {
            CMD = 0x00;
            SEQ = 0x00;
            FRAG = 0x01;
            BODYLEN = 0x00;
            MAC = new byte[MSGCONSTANTS.HEADER_MAC_SIZE];
        }

        /// <summary>
        /// 바이트 배열로 부터 생성하는 생성자
        /// </summary>
        /// <param name="bytes">원본 바이트 배열</param>
        public Header(byte[] bytes)
        {
            int offset = 0;

            if (bytes.Length != GetSize())
            {
                return;
            }

            // 1바이트 값들 복사
            this.CMD = bytes[offset++];
            this.SEQ = bytes[offset++];
            this.FRAG = bytes[offset++];

            // 엔디안 변환을 위해 2바이트 & 리버스
            byte[] temp2Bytes = new byte[2];
            System.Array.Copy(bytes, offset, temp2Bytes, 0, temp2Bytes.Length);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp2Bytes);
            }
            this.BODYLEN = BitConverter.ToUInt16(temp2Bytes, 0);
            offset += temp2Bytes.Length;

            // 3바이트 값들 복사
            this.MAC = new byte[MSGCONSTANTS.HEADER_MAC_SIZE];
            System.Array.Copy(bytes, offset, this._mac, 0, this._mac.Length);
        }

        /// <summary>
        /// 헤더 바이트 배열 획득 함수
        /// </summary>
        /// <returns>바이트 배열</returns>
        public byte[] GetBytes()
        {
            byte[] result = new byte[GetSize()];
            int offset = 0;

            result[offset++] = this.CMD;
            result[offset++] = this.SEQ;
            result[offset++] = this.FRAG;

            // 엔디안 변환을 위해 리버스
            byte[] temp2Bytes = BitConverter.GetBytes(this.BODYLEN);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp2Bytes);
            }
            System.Array.Copy(temp2Bytes, 0, result, offset, temp2Bytes.Length);
            offset += temp2Bytes.Length;

            System.Array.Copy(this._mac, 0, result, offset, this._mac.Length);

            return result;
        }

        /// <summary>
        /// 헤더 바이트 배열 크기 획득 함수
        /// </summary>
        /// <returns>바이트 배열 크기</returns>
        public int GetSize()
        {
            return MSGCONSTANTS.HEADER_SIZE;
        }

        /// <summary>
        /// 헤더 문자열 표현
        /// </summary>
        /// <returns>헤더 문자열</returns>
        public override string ToString()
        {
            return string.Format("[Header] CMD : {0}, SEQ : {1}, FRAG : {2}, BODYLEN : {3} MAC : {4:X}{5:X}{6:X}", this.CMD, this.SEQ, this.FRAG, this.BODYLEN, this.MAC[0], this.MAC[1], this.MAC[2]);
        }
    }
}
