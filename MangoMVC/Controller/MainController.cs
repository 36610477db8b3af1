using System;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using MangoMVC.Model;
using Timer = System.Timers.Timer;

namespace MangoMVC.Controller
{
    /// <summary>
    /// 메인 컨트롤러 클래스
    /// </summary>
    public class MainController : IMangoController
    {
        /// <summary>
        /// 메인 뷰
        /// </summary>
        private View.IMainView mainView;

        /// <summary>
        /// 모델
        /// </summary>
        private IMangoModel mangoModel;

        /// <summary>
        /// 장비 메시지 핸들러
        /// </summary>
        private MsgHandler msgHandler;

        /// <summary>
        /// 메시지 핸들러 쓰레드
        /// </summary>
        private Thread msgThread;

        /// <summary>
        /// 설정중 장비 정보
        /// </summary>
        private Device settingDevice;

        /// <summary>
        /// 설정중 장비 시퀀스 넘버
        /// </summary>
        private byte? settingSeq;

        /// <summary>
        /// 설정중 타이머
        /// </summary>
        private Timer settingTimer;

        /// <summary>
        /// 설정중 재시도 횟수
        /// </summary>
        private int settingRetry;

        /// <summary>
        /// 리부팅중 타이머
        /// </summary>
        private Timer rebootTimer;

        /// <summary>
        /// 리부팅중 장비 정보
        /// </summary>
        private PhysicalAddress rebootDevMac;

        /// <summary>
        /// 리부팅중 재시도 횟수
        /// </summary>
        private int rebootRetry;

        /// <summary>
        /// 세션중 세션정보
        /// </summary>
        private Session connSession;

        /// <summary>
        /// 세션중 타이머
        /// </summary>
        private Timer sessionTimer;

        private const byte SESSION_NONE = 0; // 세션 상태없음
        private const byte SESSION_CON_REQ = 1; // 세션 연결중
        private const byte SESSION_DIS_REQ = 2; // 세션 연결 종료중
        private byte sessionStatus;

        private byte sessionRecvFlag; // 세션 응답메시지 수신 정보

        private int sessionRetry; // 세션 응답메시지 재시도 횟수

        /// <summary>
        /// 메인 컨트롤러 생성자
        /// </summary>
        /// <param name="view">설정할 메인뷰</param>
        /// <param name="model">설정할 모델</param>
        public MainController(View.IMainView view, IMangoModel model)
        {
            setView(view);
            setModel(model);
            view.setController(this);
            view.setModel(model);


            settingTimer = null;
            clearSettingDevice();

            rebootTimer = null;
            clearRebootDevice();

            sessionTimer = null;
            clearSessionInfo();

            mangoModel.attachDeviceHandler(mainView.updateDevices);

            mangoModel.attachGroupsHandler(mainView.updateGroups);

            mangoModel.attachSessionHandler(mainView.updateSessions);

            msgHandler = new MsgHandler();

            msgThread = new Thread(new ThreadStart(msgHandleRun));
            msgThread.Start();
        }

        /// <summary>
        /// 설정중 정보 초기화
        /// </summary>
        private void clearSettingDevice()
        {
            if (settingTimer != null)
            {
                settingTimer.Stop();
                settingTimer = null;
            }

            settingDevice = null;
            settingSeq = null;
            settingRetry = 0;
        }

        /// <summary>
        /// 리부팅중 정보 초기화
        /// </summary>
        private void clearRebootDevice()
        {
            if (rebootTimer != null)
            {
                rebootTimer.Stop();
                rebootTimer = null;
            }

            rebootDevMac = null;
            rebootRetry = 0;
        }

        /// <summary>
        /// 세션중 정보 초기화
        /// </summary>
        private void clearSessionInfo()
        {
            if(sessionTimer != null)
            {
                sessionTimer.Stop();
                sessionTimer = null;
            }
            sessionStatus = SESSION_NONE;

            sessionRecvFlag = 0;

            sessionRetry = 0;
        }

        /// <summary>
        /// 검색 응답 메시지처리 함수
        /// </summary>
        /// <param name="client">검색 응답 클라이언트</param>
        /// <param name="msg">검색 응답 메시지</param>
        private void processSearchRes(IPEndPoint client, Message msg)
        {
            var body = msg.body as BodyDeviceInfo;

            (this.mangoModel as MangoModel).addDevice(body.deviceInfo, true);
        }

        /// <summary>
        /// 설정 응답 메시지처리 함수
        /// </summary>
        /// <param name="client">설정 응답 클라이언트</param>
        /// <param name="msg">설정 응답 메시지</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void processSettingRes(IPEndPoint client, Message msg)
        {
            var body = msg.body as BodyResponse;

            if (settingDevice == null || settingSeq == null)
            {
                clearSettingDevice();
                return;
            }


            // 실패 응답 수신시
            if(body.RESULT == MSGCONSTANTS.FAIL)
            {
                clearSettingDevice();
                mainView.settingResultNotify(false);
                return;
            }

            // 시퀀스 넘버가 일치하지 않을경우 실패처리 (재전송으로 늦게 온 이전 시퀀스 응답은 무시)
            if(settingSeq != msg.header.SEQ)
            {
                if (msg.header.SEQ < settingSeq) return;
                clearSettingDevice();
                mainView.settingResultNotify(false);
                return;
            }

            // 시퀀스 넘버 갱신
            settingSeq = (byte?)(settingSeq + 1);

            // 마지막 시퀀스 일경우
            if(settingSeq >= msg.header.FRAG)
            {
                // 장비 정보 갱신
                (this.mangoModel as MangoModel).replaceDevice(settingDevice.mac, settingDevice, false);
                clearSettingDevice();
                mainView.settingResultNotify(true);
                return;
            }

            settingRetry = 0;
            msgHandler.sendSettingReq(settingDevice.mac, settingDevice, settingSeq.Value);
        }

        /// <summary>
        /// 리부팅 응답 메시지처리 함수
        /// </summary>
        /// <param name="client">리부팅 응답 클라이언트</param>
        /// <param name="msg">리부팅 응답 메시지</param>
        private void processRebootRes(IPEndPoint client, Message msg)
        {

            if (rebootDevMac == null)
            {
                return;
            }

            clearRebootDevice();
            mainView.rebootResultNotify(true);
        }

        /// <summary>
        /// 세션 응답 메시지처리 함수
        /// </summary>
        /// <param name="client">세션 응답 클라이언트</param>
        /// <param name="msg">세션 응답 메시지</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void processSessionRes(IPEndPoint client, Message msg)
        {
            var body = msg.body as BodyResponse;

            if (sessionStatus == SESSION_NONE)
            {
                clearSessionInfo();
                return;
            }

            // 세션연결 실패응답 수신시
            if (body.RESULT == MSGCONSTANTS.FAIL)
            {
                clearSessionInfo();
                mainView.sessionResultNotify(false);
                return;
            }

            // 세션 연결 요청한 tx, rx 장비로 부터 전송받았는지 확인
            var macBytes = new byte[] { 0x00, 0x24, 0xFC, 0x00, 0x00, 0x00 };
            System.Array.Copy(msg.header.MAC, 0, macBytes, 3, msg.header.MAC.Length);
            PhysicalAddress physical = new PhysicalAddress(macBytes);

            if(connSession.txDevice.mac.ToString() == physical.ToString())
            {
                sessionRecvFlag |= 1;
            }
            if (connSession.rxDevice.mac.ToString() == physical.ToString())
            {
                sessionRecvFlag |= 2;
            }
            if(sessionRecvFlag == 3)
            {
                clearSessionInfo();
                mainView.sessionResultNotify(true);
                return;
            }
        }

        // 세션 결과 레포트 명령 처리 메소드
        public void processSessionResultRep(IPEndPoint client, Message msg)
        {
            var body = msg.body as BodySessionResultRep;

            // 성공시 해당장비 정보를 갱신
            if(body.result == MSGCONSTANTS.SUCCESS)
            {
                (this.mangoModel as MangoModel).replaceDevice(body.deviceInfo.mac, body.deviceInfo, true);
            }

            // 레포트 응답 보내기
            var macBytes = new byte[] { 0x00, 0x24, 0xFC, 0x00, 0x00, 0x00 };
            System.Array.Copy(msg.header.MAC, 0, macBytes, 3, msg.header.MAC.Length);
            PhysicalAddress physical = new PhysicalAddress(macBytes);

            msgHandler.sendSessionResultRes(physical, MSGCONSTANTS.SUCCESS);
        }

        /// <summary>
        /// 모든 메시지별 처리 함수
        /// </summary>
        /// <param name="client">수신한 메시지의 클라이언트</param>
        /// <param name="msg">수신한 메시지</param>
        private void processMessage(IPEndPoint client, Message msg)
        {

            switch (msg.header.CMD)
            {
                // 장비 검색 응답
                case MSGCONSTANTS.SEARCH_CM_RES:
                    msg.Print();

                    processSearchRes(client, msg);
                    break;
                // 장비 설정 응답
                case MSGCONSTANTS.SETTING_CM_RES:
                    processSettingRes(client, msg);

                    msg.Print();
                    break;
                // 장비 리부팅 응답
                case MSGCONSTANTS.REBOOT_CM_RES:
                    msg.Print();

                    processRebootRes(client, msg);
                    break;
                // 장비 세션 연결 응답
                case MSGCONSTANTS.SESSION_CONN_CM_RES:
                    msg.Print();

                    processSessionRes(client, msg);
                    break;
                // 장비 세션 연결 결과 레포트
                case MSGCONSTANTS.SESSION_RES_CM_REP:
                    msg.Print();

                    processSessionResultRep(client, msg);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 응답 수신 & 처리 쓰레드 함수
        /// </summary>
        private void msgHandleRun()
        {

            while (true)
            {
                IPEndPoint client = null;
                Message msg = msgHandler.recvMsg(out client);

                if (msg != null)
                {
                    processMessage(client, msg);
                }
            }
        }

        /// <summary>
        /// 메인뷰 설정 함수
        /// </summary>
        /// <param name="view">설정할 메인뷰</param>
        public void setView(View.IMainView view)
        {
            mainView = view;
        }

        /// <summary>
        /// 모델 설정 함수
        /// </summary>
        /// <param name="model">설정할 모델</param>
        public void setModel(IMangoModel model)
        {
            mangoModel = model;
        }

        /// <summary>
        /// 장비 검색 응답으로 수신한 장비정보 반환 함수
        /// </summary>
        /// <returns>장비 리스트</returns>
        public List<Device> getDevices()
        {

            return ((MangoModel)mangoModel).devices;
        }

        public List<Group> getGroups()
        {
            return ((MangoModel)mangoModel).groups;
        }

        public List<Session> getSessions()
        {
            return ((MangoModel)mangoModel).sessions;
        }

        /// <summary>
        /// 프로그램 종료시 호출되는 함수
        /// </summary>
        public void applicationExit()
        {
            msgThread.Abort();
            msgHandler.msgHandlerClose();

            (this.mangoModel as MangoModel).saveUsersInfo();
        }

        /// <summary>
        /// 버튼 검색 핸들러
        /// </summary>
        public void btnSearchHandler()
        {
            // 모델 장비 정보 모두 삭제
            (this.mangoModel as MangoModel).delDeviceAll(true);
            msgHandler.sendSearchReq();
        }

        /// <summary>
        /// 장비 설정 타이머(1초) 처리 핸들러
        /// </summary>
        /// <param name="sender">타이머 객체</param>
        /// <param name="e">이벤트 정보</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void timer_settingHandler(object sender, ElapsedEventArgs e)
        {
            settingRetry++;
            if (settingDevice == null)
            {
                return;
            }

            // 설정 응답 메시지 대기(1초) 시간 초과 횟수가 3회이상일경우
            if (settingRetry >= 3)
            {
                clearSettingDevice();
                mainView.settingResultNotify(false);
                return;
            }

            msgHandler.sendSettingReq(settingDevice.mac, settingDevice, (byte)settingSeq);
        }

        /// <summary>
        /// 버튼 설정 핸들러
        /// </summary>
        /// <param name="newDev">설정할 장비 정보</param>
        public void btnSettingHandler(Device newDev)
        {
            if (settingTimer == null)
            {
                settingTimer = new Timer();
                settingTimer.Interval = 1000;
                settingTimer.Elapsed += new ElapsedEventHandler(timer_settingHandler);
                settingTimer.Start();

                settingDevice = newDev;
                settingSeq = 0;
                settingRetry = 0;

                msgHandler.sendSettingReq(settingDevice.mac, settingDevice, 0);
            }
            else
            {
                mainView.settingResultNotify(false);
            }
        }

        /// <summary>
        /// 리부팅 타이머(1초) 처리 핸들러
        /// </summary>
        /// <param name="sender">타이머 객체</param>
        /// <param name="e">이벤트 정보</param>
        private void timer_rebootHandler(object sender, ElapsedEventArgs e)
        {
            rebootRetry++;
            if (rebootDevMac == null)
            {
                return;
            }

            // 리부팅 응답 메시지 대기(1초) 시간 초과 횟수가 3회이상일경우
            if (rebootRetry >= 3)
            {
                clearRebootDevice();
                mainView.rebootResultNotify(false);
                return;
            }

            msgHandler.sendRebootReq(rebootDevMac);
        }

        /// <summary>
        /// 버튼 리부팅 핸들러
        /// </summary>
        /// <param name="mac">장비의 MAC</param>
        public void btnRebootHandler(PhysicalAddress mac)
        {
            if (rebootTimer == null)
            {
                rebootTimer = new Timer();
                rebootTimer.Interval = 1000;
                rebootTimer.Elapsed += new ElapsedEventHandler(timer_rebootHandler);
                rebootTimer.Start();

                rebootDevMac = mac;

                msgHandler.sendRebootReq(mac);
            }
            else
            {
                mainView.rebootResultNotify(false);
            }
        }

        // 버튼 모두 리부팅 핸들러
        public void btnAllRebootHandler()
        {
            msgHandler.sendAllRebootReq();
        }

        /// <summary>
        /// 세션 타이머(1초) 처리 핸들러
        /// </summary>
        /// <param name="sender">타이머 객체</param>
        /// <param name="e">이벤트 정보</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void timer_sessionHandler(object sender, ElapsedEventArgs e)
        {
            sessionRetry++;

            if (sessionStatus == SESSION_NONE)
            {
                return;
            }

            // 세션 연결 응답 메시지 대기(1초) 시간 초과 횟수가 3회이상일경우
            if (sessionRetry >= 3)
            {
                clearSessionInfo();
                mainView.sessionResultNotify(false);
                return;
            }

            if (sessionStatus == SESSION_CON_REQ)
            {
                if((sessionRecvFlag & 1) == 0)
                {
                    msgHandler.sendSessionConnReq(connSession.txDevice.mac, connSession.rxDevice.srcIP, connSession.rxDevice.srcPort);
                }

                if ((sessionRecvFlag & 2) == 0)
                {
                    msgHandler.sendSessionConnReq(connSession.rxDevice.mac, connSession.txDevice.srcIP, connSession.txDevice.srcPort);
                }
            }
            else
            {
                if ((sessionRecvFlag & 1) == 0)
                {
                    msgHandler.sendSessionDisReq(connSession.txDevice.mac);
                }

                if ((sessionRecvFlag & 2) == 0)
                {
                    msgHandler.sendSessionDisReq(connSession.rxDevice.mac);
                }
            }
        }

        /// <summary>
        /// 버튼 세션 연결/종료 핸들러
        /// </summary>
        /// <param name="session">연결 또는 종료할 세션 정보</param>
        /// <param name="connectionFlag">true면 연결, false면 종료</param>
        public void btnSessionConnHandler(Session session, bool connectionFlag)
        {
            if (sessionStatus == SESSION_NONE)
            {
                sessionTimer = new Timer();
                sessionTimer.Interval = 1000;
                sessionTimer.Elapsed += new ElapsedEventHandler(timer_sessionHandler);
                sessionTimer.Start();

                connSession = session;

                if (connectionFlag)
                {
                    sessionStatus = SESSION_CON_REQ;
                    msgHandler.sendSessionConnReq(session.txDevice.mac, session.rxDevice.srcIP, session.rxDevice.srcPort);
                    msgHandler.sendSessionConnReq(session.rxDevice.mac, session.txDevice.srcIP, session.txDevice.srcPort);
                }
                else
                {
                    sessionStatus = SESSION_DIS_REQ;
                    msgHandler.sendSessionDisReq(session.txDevice.mac);
                    msgHandler.sendSessionDisReq(session.rxDevice.mac);
                }
            }
            else
            {
                mainView.sessionResultNotify(false);
            }
        }

        public void btnSessionGrpConnHandler(List<string> macList, IPAddress targetIP, int groupIndex)
        {
            // 인덱스 범위 체크
            if(groupIndex >= GRPCONSTANT.MAX_GROUP_NUM)
            {
                return;
            }

            // 그룹설정시 해당 mac의 장비가 리시버 rx단이 되도록 설정해야함.
            List<Device> devList = new List<Device>();
            foreach (var mac in macList)
            {
                Device targetDev = (this.mangoModel as MangoModel).getDevice(mac);
                if(targetDev != null)
                {
                    devList.Add(targetDev);
                }
            }

            foreach (var dev in devList)
            {
                msgHandler.sendGroupConnReq(dev.mac, targetIP, MSGCONSTANTS.IGMPPORT, (byte)groupIndex);
            }
        }

        public void btnSessionGrpDisHandler(List<string> macList)
        {
            // 그룹설정시 해당 mac의 장비가 리시버 rx단이 되도록 설정해야함.
            List<Device> devList = new List<Device>();
            foreach (var mac in macList)
            {
                Device targetDev = (this.mangoModel as MangoModel).getDevice(mac);
                if (targetDev != null)
                {
                    devList.Add(targetDev);
                }
            }

            foreach (var dev in devList)
            {
                msgHandler.sendGroupDisReq(dev.mac);
            }
        }
    }
}
