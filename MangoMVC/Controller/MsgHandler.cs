using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using MangoMVC.Model;

namespace MangoMVC.Controller
{
    /// <summary>
    /// 장비 메시지 핸들러 클래스
    /// </summary>
    public class MsgHandler
    {
        /// <summary>
        /// 서버 소켓
        /// </summary>
        public Socket serverSock { get; set; }

        /// <summary>
        /// 장비 요청 대상 주소: 환경 변수 MANGO_DEVICE_ADDRESS, 없으면 브로드캐스트
        /// </summary>
        private static readonly IPAddress deviceAddress = IPAddress.Parse(Environment.GetEnvironmentVariable("MANGO_DEVICE_ADDRESS") ?? IPAddress.Broadcast.ToString());

        /// <summary>
        /// 메시지 핸들러 기본 생성자
        /// </summary>
        public MsgHandler()
        {
            // 서버 소켓 초기화
            try
            {
                serverSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                serverSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                serverSock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                IPEndPoint server = new IPEndPoint(IPAddress.Any, MSGCONSTANTS.SERVERPORT);

                serverSock.Bind(server);
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// 메시지 핸들러 종료 처리 함수
        /// </summary>
        public void msgHandlerClose()
        {
            if (null != serverSock)
            {
                serverSock.Close();
            }
        }

        /// <summary>
        /// 메시지 발송 함수
        /// </summary>
        /// <param name="client">메시지 대상 클라이언트</param>
        /// <param name="msg">보낼 메시지</param>
        public void sendMsg(IPEndPoint client, Message msg)
        {
            if (msg.GetSize() > 0)
            {
                msg.Print();

                serverSock.SendTo(msg.GetBytes(), 0, msg.GetSize(), SocketFlags.None, client);
            }
        }

        /// <summary>
        /// 메시지 수신 함수
        /// </summary>
        /// <param name="client">수신대기</param>
        /// <returns>수신 완료된 메시지</returns>
        public Message recvMsg(out IPEndPoint client)
        {
            // 수신 버퍼
            byte[] totalBuffer = new byte[1514];
            int ret = 0;

            // 수신 대상 클라이언트 생성
            EndPoint tempEp = new IPEndPoint(IPAddress.Any, 0);
            client = null;

            try
            {
                // 수신시작
                ret = serverSock.ReceiveFrom(totalBuffer, totalBuffer.Length, SocketFlags.None, ref tempEp);
                if (ret <= 0)
                {
                    return null;
                }
            }
            catch (SocketException)
            {
            }

            // 헤더 사이즈보다 작으면 폐기처리
            if (ret < MSGCONSTANTS.HEADER_SIZE)
            {
                return null;
            }

            // 헤더 크기만큼 바이트 배열 준비
            byte[] headerBuffer = new byte[MSGCONSTANTS.HEADER_SIZE];
            System.Array.Copy(totalBuffer, 0, headerBuffer, 0, headerBuffer.Length);

            // 헤더 정보로 변환
            Header header = new Header(headerBuffer);

            ISerializable body = null;

            // 바디 바이트 배열 사이즈가 정상적이지 못하면 폐기
            if (header.BODYLEN > (ret - MSGCONSTANTS.RECV_BODY_OFFSET))
            {
                return null;
            }

            // 바디 버퍼 준비
            byte[] bodyBuffer = new byte[header.BODYLEN];
            System.Array.Copy(totalBuffer, MSGCONSTANTS.RECV_BODY_OFFSET, bodyBuffer, 0, bodyBuffer.Length);

            // 명령 문자열에 따른 바디 정보 생성
            switch (header.CMD)
            {
                // 장비 검색 응답
                case MSGCONSTANTS.SEARCH_CM_RES:
                    if (bodyBuffer.Length != DEVCONSTANTS.DEVICE_SIZE && bodyBuffer.Length != DEVCONSTANTS.PRE_DEVICE_SIZE)
                    {
                        return null;
                    }

                    body = new BodyDeviceInfo(bodyBuffer);
                    break;

                // 설정 응답, 리부팅 응답, 세션 연결 응답
                case MSGCONSTANTS.SETTING_CM_RES:
                case MSGCONSTANTS.REBOOT_CM_RES:
                case MSGCONSTANTS.SESSION_CONN_CM_RES:
                    if (bodyBuffer.Length != 1)
                    {
                        return null;
                    }

                    body = new BodyResponse(bodyBuffer);
                    break;
                case MSGCONSTANTS.SESSION_RES_CM_REP:
                    if(bodyBuffer.Length != 97 && bodyBuffer.Length != 89)
                    {
                        return null;
                    }

                    body = new BodySessionResultRep(bodyBuffer);
                    break;
                default:
                    return null;
            }

            client = tempEp as IPEndPoint;

            return new Message() { header = header, body = body };
        }

        /// <summary>
        /// 장비 검색을 위한 메시지를 전송 함수
        /// </summary>
        public void sendSearchReq()
        {
            // 메시지 생성
            Message msg = new Message();

            // 헤더 설정
            msg.header = new Header() { CMD = MSGCONSTANTS.SEARCH_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = 0x00, MAC = new byte[] { 0xFF, 0xFF, 0xFF } };
            msg.body = null;

            IPEndPoint serverEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(serverEp, msg);
        }

        /// <summary>
        /// 장비 검색을 위한 메시지를 전송 함수
        /// </summary>
        public void sendSearchReq(IPAddress devIp)
        {
            // 메시지 생성
            Message msg = new Message();

            // 헤더 설정
            msg.header = new Header() { CMD = MSGCONSTANTS.SEARCH_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = 0x00, MAC = new byte[] { 0xFF, 0xFF, 0xFF } };
            msg.body = null;

            IPEndPoint serverEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(serverEp, msg);
        }

        /// <summary>
        /// 설정 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">설정을 요청할 장비의 mac</param>
        /// <param name="dev">설정할 장비 정보</param>
        /// <param name="seq">설정 요청할 시퀀스 번호 (최초 0부터 시작)</param>
        public void sendSettingReq(PhysicalAddress clientMac, Device dev, byte seq)
        {
            // 메시지 생성
            Message msg = new Message();

            // 프래그먼트 값 설정
            byte devFrag = (byte)(dev.GetSize() / MSGCONSTANTS.MAX_BODY_SIZE);
            UInt16 fragSize = (UInt16)(dev.GetSize() % MSGCONSTANTS.MAX_BODY_SIZE);

            // 나머지 값이 0이 아니면 프래그먼트 1증가
            if (fragSize != 0)
            {
                devFrag++;
            }

            // 시퀀스번호가 최대보다 클경우 실패
            if (seq >= devFrag)
            {
                return;
            }

            // 시퀀스 번호가 마지막 패킷이 아닐경우 최대 크기 설정
            if ((seq + 1) != devFrag)
            {
                fragSize = MSGCONSTANTS.MAX_BODY_SIZE;
            }

            byte[] mac = clientMac.GetAddressBytes();

            msg.header = new Header() { CMD = MSGCONSTANTS.SETTING_MC_REQ, SEQ = seq, FRAG = devFrag, BODYLEN = fragSize, MAC = new byte[] { mac[3], mac[4], mac[5] } };

            // 바디 크기만큼 장비 바이트 배열에서 복사
            byte[] tempDevBuffer = dev.GetBytes();
            byte[] tempbodyBuffer = new byte[fragSize];
            System.Array.Copy(tempDevBuffer, seq * MSGCONSTANTS.MAX_BODY_SIZE, tempbodyBuffer, 0, tempbodyBuffer.Length);

            msg.body = new BodyFragmentation(tempbodyBuffer);

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 설정 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">설정을 요청할 장비의 mac</param>
        /// <param name="dev">설정할 장비 정보</param>
        /// <param name="seq">설정 요청할 시퀀스 번호 (최초 0부터 시작)</param>
        public void sendSettingReq(PhysicalAddress clientMac, Device dev, IPAddress devIp, byte seq)
        {
            // 메시지 생성
            Message msg = new Message();

            // 프래그먼트 값 설정
            byte devFrag = (byte)(dev.GetSize() / MSGCONSTANTS.MAX_BODY_SIZE);
            UInt16 fragSize = (UInt16)(dev.GetSize() % MSGCONSTANTS.MAX_BODY_SIZE);

            // 나머지 값이 0이 아니면 프래그먼트 1증가
            if (fragSize != 0)
            {
                devFrag++;
            }

            // 시퀀스번호가 최대보다 클경우 실패
            if (seq >= devFrag)
            {
                return;
            }

            // 시퀀스 번호가 마지막 패킷이 아닐경우 최대 크기 설정
            if ((seq + 1) != devFrag)
            {
                fragSize = MSGCONSTANTS.MAX_BODY_SIZE;
            }

            byte[] mac = clientMac.GetAddressBytes();

            msg.header = new Header() { CMD = MSGCONSTANTS.SETTING_MC_REQ, SEQ = seq, FRAG = devFrag, BODYLEN = fragSize, MAC = new byte[] { mac[3], mac[4], mac[5] } };

            // 바디 크기만큼 장비 바이트 배열에서 복사
            byte[] tempDevBuffer = dev.GetBytes();
            byte[] tempbodyBuffer = new byte[fragSize];
            System.Array.Copy(tempDevBuffer, seq * MSGCONSTANTS.MAX_BODY_SIZE, tempbodyBuffer, 0, tempbodyBuffer.Length);

            msg.body = new BodyFragmentation(tempbodyBuffer);

            IPEndPoint clientEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 리부팅 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">리부팅을 요청할 장비의 mac</param>
        public void sendRebootReq(PhysicalAddress clientMac)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.header = new Header() { CMD = MSGCONSTANTS.REBOOT_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = 0x00, MAC = new byte[] { mac[3], mac[4], mac[5] } };
            msg.body = null;

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 리부팅 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">리부팅을 요청할 장비의 mac</param>
        public void sendRebootReq(PhysicalAddress clientMac, IPAddress devIp)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.header = new Header() { CMD = MSGCONSTANTS.REBOOT_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = 0x00, MAC = new byte[] { mac[3], mac[4], mac[5] } };
            msg.body = null;

            IPEndPoint clientEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 모든 장비 리부팅 요청을 위한 메시지를 전송 함수
        /// </summary>
        public void sendAllRebootReq()
        {
            // 메시지 생성
            Message msg = new Message();

            msg.header = new Header() { CMD = MSGCONSTANTS.REBOOT_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = 0x00, MAC = new byte[] { 0xFF, 0xFF, 0xFF } };
            msg.body = null;

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 세션연결 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">세션연결을 요청할 장비의 mac</param>
        /// <param name="targetIP">Tx 또는 Rx 장비 아이피</param>
        /// <param name="targetPort">Tx 또는 Rx 포트</param>
        public void sendSessionConnReq(PhysicalAddress clientMac, IPAddress targetIP, UInt16 targetPort)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodySessionConn() { targetIP = targetIP, targetPort = targetPort, cmd = MSGCONSTANTS.CONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 세션연결 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">세션연결을 요청할 장비의 mac</param>
        /// <param name="targetIP">Tx 또는 Rx 장비 아이피</param>
        /// <param name="targetPort">Tx 또는 Rx 포트</param>
        public void sendSessionConnReq(PhysicalAddress clientMac, IPAddress devIp, IPAddress targetIP, UInt16 targetPort)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodySessionConn() { targetIP = targetIP, targetPort = targetPort, cmd = MSGCONSTANTS.CONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 세션연결 종료 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">세션연결을 요청할 장비의 mac</param>
        public void sendSessionDisReq(PhysicalAddress clientMac)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodySessionConn() { cmd = MSGCONSTANTS.DISCONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        /// <summary>
        /// 세션연결 종료 요청을 위한 메시지를 전송 함수
        /// </summary>
        /// <param name="clientMac">세션연결을 요청할 장비의 mac</param>
        public void sendSessionDisReq(PhysicalAddress clientMac, IPAddress devIp)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodySessionConn() { cmd = MSGCONSTANTS.DISCONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        // 세션연결 결과 레포트 응답 메소드
        public void sendSessionResultRes(PhysicalAddress clientMac, byte result)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodyResponse() { RESULT = result };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_RES_MC_RES, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        // 세션연결 결과 레포트 응답 메소드
        public void sendSessionResultRes(PhysicalAddress clientMac, IPAddress devIp, byte result)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodyResponse() { RESULT = result };

            msg.header = new Header() { CMD = MSGCONSTANTS.SESSION_RES_MC_RES, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(devIp, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        public void sendGroupConnReq(PhysicalAddress clientMac, IPAddress targetIP, UInt16 targetPort, byte igmpGroup)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodyGroupConn() {targetIP = targetIP, targetPort = targetPort, igmpGrp = igmpGroup, cmd = MSGCONSTANTS.CONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.GROUP_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }

        public void sendGroupDisReq(PhysicalAddress clientMac)
        {
            // 메시지 생성
            Message msg = new Message();
            byte[] mac = clientMac.GetAddressBytes();

            msg.body = new BodyGroupConn() { cmd = MSGCONSTANTS.DISCONNECTION };

            msg.header = new Header() { CMD = MSGCONSTANTS.GROUP_CONN_MC_REQ, SEQ = 0x00, FRAG = 0x01, BODYLEN = (UInt16)msg.body.GetSize(), MAC = new byte[] { mac[3], mac[4], mac[5] } };

            IPEndPoint clientEp = new IPEndPoint(deviceAddress, MSGCONSTANTS.CLIENTPORT);
            sendMsg(clientEp, msg);
        }
    }
}
