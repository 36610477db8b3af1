/*
 * Shared constants for the device protocol: command codes, result and connect flags, frame sizes
 * and UDP ports used when messages are built, parsed and dispatched.
 */
using System;

namespace MangoMVC.Controller
{
    /// <summary>
    /// 장비 메시지 프로토콜 상수
    /// </summary>
    public class MSGCONSTANTS
    {
        public const byte SEARCH_MC_REQ = 1;
        public const byte SEARCH_CM_RES = 2;

        public const byte SETTING_MC_REQ = 3;
        public const byte SETTING_CM_RES = 4;

        public const byte REBOOT_MC_REQ = 5;
        public const byte REBOOT_CM_RES = 6;

        public const byte SESSION_CONN_MC_REQ = 7;
        public const byte SESSION_CONN_CM_RES = 8;
        public const byte SESSION_RES_CM_REP = 9;
        public const byte SESSION_RES_MC_RES = 10;

        public const byte GROUP_CONN_MC_REQ = 11;
        public const byte GROUP_CONN_CM_RES = 12;
        public const byte GROUP_RESULT_CM_REP = 13;
        public const byte GROUP_RESULT_MC_RES = 14;

        public const byte STATUS_CM_REP = 15;
        public const byte STATUS_MC_RES = 16;

        public const byte SUCCESS = 0x00;
        public const byte FAIL = 0x01;

        public const byte CONNECTION = 0x00;
        public const byte DISCONNECTION = 0x01;

        /// <summary>
        /// The 8 header bytes are CMD, SEQ, FRAG, a big-endian 2-byte BODYLEN and a 3-byte MAC;
        /// setting bodies are split into 14-byte fragments, so 30 bytes go as 14, 14, 2.
        /// </summary>
        public const int HEADER_SIZE = 8;
        public const int MAX_BODY_SIZE = 14;

        public const int HEADER_MAC_SIZE = 3;

        public const int RECV_PADDING_SIZE = 14;    // 수신 버퍼 패딩 크기
        /// <summary>
        /// Equals HEADER_SIZE plus RECV_PADDING_SIZE (8 + 14); a datagram is dropped when BODYLEN
        /// exceeds its length minus 22.
        /// </summary>
        public const int RECV_BODY_OFFSET = 22;     // 수신 버퍼 바디 시작 오프셋

        // 포트 정보
        public const int SERVERPORT = 5305;         // 서버 포트
        /// <summary>
        /// Requests are sent to this port, while replies arrive on SERVERPORT, which the socket
        /// binds.
        /// </summary>
        public const int CLIENTPORT = 5306;         // 클라이언트 포트
        public const UInt16 IGMPPORT = 10000;         // IGMP 기본 멀티캐스트 포트
    }
}
