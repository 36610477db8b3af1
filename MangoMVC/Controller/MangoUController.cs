using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;

using MangoMVC.Model;
using MangoMVC.View;
using System.Timers;
using System.Runtime.CompilerServices;

namespace MangoMVC.Controller
{
    //Controller의 생성자에서 View 클래스에게 데이터 갱신 요청을 전송
    public class MangoUController : IMangoController
    {
        private IMainView mainView;
        private IMangoModel mangoModel;
        private MsgHandler msgHandler;
        private Thread msgThread;

        // setting
        private Device settingDevice;       // 설정하는 device 정보
        /// <summary>
        /// Send address captured from the stored copy of the device when the request starts, and
        /// reused for every fragment and retry.
        /// </summary>
        private IPAddress settingIp;        // 설정하는 device에 보낼 ip
        /// <summary>
        /// Index of the next fragment expected; null means no setting request is in progress.
        /// </summary>
        private byte? settingSeq;           // 설정하는 device에 보낼 seq
        private System.Timers.Timer settingTimer;   // 설정하는 device에 설정 요청에 대한 timer
        private int settingRetry;           // 설정 요청 재시도 횟수

        // reboot
        private System.Timers.Timer rebootTimer;            // 리부팅하는 device에 리부팅 요청에 대한 timer
        private PhysicalAddress rebootDevMac;               // 리부팅하는 device에 리부팅 요청에 대한 Mac
        private int rebootRetry;                            // 리부팅하는 재시도 횟수

        // session
        private Session connSession;        // 현재 연결하려는 session의 정보
        private System.Timers.Timer sessionTimer;   // session 요청 후 보내는 timer
        private const byte SESSION_NONE = 0x00;     // session 요청 없는 상태
        private const byte SESSION_CON_REQ = 0x01;  // session 연결 요청 상태
        private const byte SESSION_DIS_REQ = 0x02;  // session 연결 해제 요청 상태
        private byte sessionStatus;         // session의 상태
        /// <summary>
        /// Bit 0x01 is set when the TX device has answered, bit 0x02 for RX; 0x03 means both have.
        /// </summary>
        private byte sessionRecvFlag;       // 두 device에서 모두 응답을 받았는지 체크하는 flag
        private int sessionRetry;           // session 요청에 대한 재시도 횟수
      
        /// <summary>
        /// View and model must be set before handlers attach and the receive thread starts, because
        /// incoming messages use both.
        /// </summary>
        public MangoUController(IMainView view, IMangoModel model)
        {
            setView(view);
            setModel(model);

            // for treeView and combobox
            view.setController(this);
            view.setModel(model);

            // Timers are nulled before the clear helpers run so those helpers see no timer to
            // stop.
            settingTimer = null;
            clearSettingDevice();

            rebootTimer = null;
            clearRebootDevice();

            sessionTimer = null;
            clearSessionInfo();

            mangoModel.attachDeviceHandler(mainView.updateDevices);
            mangoModel.attachGroupsHandler(mainView.updateGroups);
            mangoModel.attachSessionHandler(mainView.updateSessions);
            mangoModel.attachDevIpListHandler(mainView.updateDevIpList);

            // Message Handler open
            msgHandler = new MsgHandler();

            // thread 실행
            msgThread = new Thread(msgHandleRun);
            // Foreground thread with an endless loop; applicationExit aborts it, otherwise the
            // process would not end.
            msgThread.Start();
        }

        private void clearSettingDevice()
        {
            if (settingTimer != null)
            {
                settingTimer.Stop();
                settingTimer = null;
            }

            settingDevice = null;
            settingIp = null;
            settingSeq = null;
            settingRetry = 0;
        }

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

        private void clearSessionInfo()
        {
            if (sessionTimer != null)
            {
                sessionTimer.Stop();
                sessionTimer = null;
            }

            sessionStatus = SESSION_NONE;
            sessionRecvFlag = 0x00;
            sessionRetry = 0;
        }

        // MsgHandler를 통해 받아들인 process search msg에 대한 handler
        private void processSearchRes(IPEndPoint client, Message msg)
        {
            BodyDeviceInfo body = msg.body as BodyDeviceInfo;

            // mango에 연결된 경우, srcIP는 mango의 wan port 경우. (wan port는 device 검색 범위가 아님)
            // 접근하는 host의 IP와 같을 경우 0으로 표시함.
            if (body.deviceInfo.srcIP.Equals(client.Address))
            {
                body.deviceInfo.publicSrcIP = IPAddress.Parse("0.0.0.0");
            }
            else
            {
                body.deviceInfo.publicSrcIP = IPAddress.Parse(client.Address.ToString());
            }

            // 공인 IP는 무조건 업데이트
            ((MangoModel)mangoModel).addDevice(body.deviceInfo, true);

        }

        // MsgHandler를 통해 받아들인 processSettingRes에 대한 handler
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void processSettingRes(IPEndPoint client, Message msg)
        {
            BodyResponse body = msg.body as BodyResponse;
            // A reply with no request pending resets state without notifying the view.
            if (settingDevice == null || settingSeq == null)
            {
                clearSettingDevice();
                return;
            }

            if (body.RESULT == MSGCONSTANTS.FAIL)
            {
                clearSettingDevice();
                mainView.settingResultNotify(false);
                return;
            }

            // 이전 Seq의 늦은 중복 응답은 무시, 그 밖의 Seq는 실패
            if (settingSeq != msg.header.SEQ)
            {
                if (msg.header.SEQ < settingSeq) return;
                clearSettingDevice();
                mainView.settingResultNotify(false);
                return;
            }

            // Seq 증가
            ++settingSeq;
            if (settingSeq >= msg.header.FRAG)
            {
                // Model 갱신
                ((MangoModel)mangoModel).replaceDevice(settingDevice.mac, settingDevice, false);

                clearSettingDevice();

                mainView.settingResultNotify(true);
                return;
            }

            // 다음 인덱스 요청 재시도는 0으로 초기화
            settingRetry = 0;
            msgHandler.sendSettingReq(settingDevice.mac, settingDevice, settingIp, (byte)settingSeq);
        }

        private void processRebootRes(IPEndPoint client, Message msg)
        {
            // Only the first reply for a pending reboot notifies success; later duplicates are
            // ignored.
            if (rebootDevMac != null)
            {
                clearRebootDevice();

                mainView.rebootResultNotify(true);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void processSessionRes(IPEndPoint client, Message msg)
        {
            BodyResponse body = msg.body as BodyResponse;

            if (sessionStatus == SESSION_NONE)
            {
                clearSessionInfo();
                return;
            }

            if (body.RESULT == MSGCONSTANTS.FAIL)
            {
                clearSessionInfo();
                mainView.sessionResultNotify(false);
                return;
            }

            // The header carries only the last three MAC bytes; the first three are fixed here, so
            // 0A:0B:0C becomes 00-24-FC-0A-0B-0C.
            byte[] src_mac_arr = new byte[6]{ 0x00, 0x24, 0xFC, 0x00, 0x00, 0x00 };
            Array.Copy(msg.header.MAC, 0, src_mac_arr, 3, msg.header.MAC.Length);

            string srcMac = new PhysicalAddress(src_mac_arr).ToString();
            // Compared as strings in PhysicalAddress format; a reply from a device in neither role
            // leaves the flag unchanged.
            if (connSession.txDevice.mac.ToString() == srcMac)
                sessionRecvFlag |= 0x01;
            if (connSession.rxDevice.mac.ToString() == srcMac)
                sessionRecvFlag |= 0x02;

            // 양쪽에서 다 응답을 했을 경우
            if (sessionRecvFlag == 0x03)
            {
                clearSessionInfo();
                mainView.sessionResultNotify(true);
            }
        }
        // MsgHandler를 통해 받아들인 process session result req에 대한 handler
        public void processSessionResultRep(IPEndPoint client, Message msg)
        {
            BodySessionResultRep body = msg.body as BodySessionResultRep;

            // 장치 상태를 업데이트
            if (body.result == MSGCONSTANTS.SUCCESS && body.deviceInfo != null)
            {
                // mango에 연결된 경우, srcIP는 mango의 wan port 경우.(wan port는 device 검색 범위가 아님)
                // 접근하는 host의 IP와 같을 경우 0으로 표시함.
                if (body.deviceInfo.srcIP.Equals(client.Address))
                {
                    body.deviceInfo.publicSrcIP = IPAddress.Parse("0.0.0.0");
                }
                else
                {
                    body.deviceInfo.publicSrcIP = IPAddress.Parse(client.Address.ToString());
                }

                // 공인 IP는 무조건 업데이트
                ((MangoModel)mangoModel).replaceDevice(body.deviceInfo.mac, body.deviceInfo, true);
            }

            
            byte[] src_mac_arr = new byte[6] { 0x00, 0x24, 0xFC, 0x00, 0x00, 0x00 };
            Array.Copy(msg.header.MAC, 0, src_mac_arr, 3, msg.header.MAC.Length);
            PhysicalAddress src_mac = new PhysicalAddress(src_mac_arr);
            // The device is always acknowledged with 0, whatever the report says.
            msgHandler.sendSessionResultRes(src_mac, client.Address, MSGCONSTANTS.SUCCESS);
        }

        // msgHandler를 통해 받아들인 메시지를 처리
        private void processMessage(IPEndPoint client, Message msg)
        {
            // Unlisted commands are silently dropped.
            switch (msg.header.CMD)
            {
                case MSGCONSTANTS.SEARCH_CM_RES:
                    {
                        msg.Print();
                        // 검색에 관한 응답
                        processSearchRes(client, msg);
                    }
                    break;
                case MSGCONSTANTS.SETTING_CM_RES:
                    {
                        // 설정에 관한 응답
                        processSettingRes(client, msg);
                        // Here the message is printed after handling, unlike the other cases.
                        msg.Print();
                    }
                    break;
                case MSGCONSTANTS.REBOOT_CM_RES:
                    {
                        msg.Print();
                        // 리부팅에 관한 응답
                        processRebootRes(client, msg);

                    }
                    break;
                case MSGCONSTANTS.SESSION_CONN_CM_RES:
                    {
                        msg.Print();
                        processSessionRes(client, msg);
                    }
                    break;
                // mango의 경우 서버에 응답을 해야함.
                case MSGCONSTANTS.SESSION_RES_CM_REP:
                    {
                        msg.Print();
                        // 장치간 session 연결 결과에 관한 응답
                        processSessionResultRep(client, msg);
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Runs on the receive thread; all process handlers, and so the view notifications, are
        /// called from here rather than the UI thread.
        /// </summary>
        private void msgHandleRun()
        {
            IPEndPoint client = null;
            // thread 반복
            while (true)
            {
                // 소켓을 통해 응답 받음.
                Message msg = msgHandler.recvMsg(out client);

                // Null을 오지 않으면 메시지 처리 handler를 씁니다.
                if (msg != null)
                {
                    processMessage(client, msg);
                }

            }
        }

        public void setView(IMainView view)
        {
            mainView = view;
        }

        public void setModel(IMangoModel model)
        {
            mangoModel = model;
        }

        // 장비리스트 배열 가져오기
        public List<Device> getDevices()
        {
            return ((MangoModel)mangoModel).devices;
        }

        // 그룹리스트 배열 가져오기
        public List<Group> getGroups()
        {
            return ((MangoModel)mangoModel).groups;
        }

        // 세션리스트 배열 가져오기
        public List<Session> getSessions()
        {
            return ((MangoModel)mangoModel).sessions;
        }

        // 프로그램 종료 이벤트
        public void applicationExit()
        {
            // thread kill
            msgThread.Abort();

            // MessageHandler close
            msgHandler.msgHandlerClose();

            // Users
            ((MangoModel)mangoModel).saveUsersInfo();

            // DevIp list
            ((MangoModel)mangoModel).saveDevIpList();
        }

        // 검색 버튼 핸들러
        public void btnSearchHandler()
        {
            // Device 검색 여부를 갱신시켜야 함.
            // 실제적인 네트워크 동작이 아니므로 강제적으로 clear시켜야 함.

            // 1. device 삽입
            List<IPAddress> devIpList = ((MangoModel)mangoModel).devIpList; // 새로운 ip 리스트
            ((MangoModel)mangoModel).delDeviceAll(true);

            // 2. search 수행
            foreach (IPAddress ip in devIpList)
            {
                msgHandler.sendSearchReq(ip);
            }
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        private void timer_settingHandler(object sender, ElapsedEventArgs e)
        {
            // Incremented before the null check, so a tick arriving after completion only bumps a
            // counter the next clear resets.
            settingRetry++;

            // 로컬에 settingDevice가 viewCtrl 갱신이 처리된 경우, 아직 timer_settingHandler가 처리되는 경우 방지
            if (settingDevice == null)
                return;

            // Up to two resends one second apart; the third tick without a matching reply reports
            // failure.
            if (settingRetry >= 3)
            {
                clearSettingDevice();

                // 설정 실패
                mainView.settingResultNotify(false);
                return;
            }
            msgHandler.sendSettingReq(settingDevice.mac, settingDevice, settingIp, (byte)settingSeq);
        }

        // 설정 버튼 핸들러
        public void btnSettingHandler(Device newDev)
        {
            // The timer doubles as the in-progress marker; a second request while one is pending
            // is refused, not queued.
            if (settingTimer == null)
            {
                settingTimer = new System.Timers.Timer();
                settingTimer.Interval = 1000;   // 1초 후 이벤트 발생
                settingTimer.Elapsed += new ElapsedEventHandler(timer_settingHandler);
                settingTimer.Start();

                settingDevice = newDev;
                settingSeq = 0;
                settingRetry = 0;

                // settingDevice의 mac을 통해서 로컬에서 읽은 group ip 값을 from에 대입함(로컬 -> 전송)
                // A device not in the model stops the request at once and reports failure.
                Device storeDev = ((MangoModel)mangoModel).getDevice(newDev.mac.ToString());
                if (storeDev == null)
                {
                    clearSettingDevice();
                    mainView.settingResultNotify(false);
                    return;
                }
                // The send address comes from the stored device, not from the edited newDev, since
                // the device is still reachable only at its current settings.
                settingIp = storeDev.getSendIp();

                msgHandler.sendSettingReq(settingDevice.mac, settingDevice, settingIp, (byte)settingSeq);
            }
            else
            {
                // 설정 버튼을 누르고 아직 응답이 오지 않았는데, 버튼을 또 누르는 상황
                // 실패 처리한다.
                mainView.settingResultNotify(false);
            }
        }

        private void timer_rebootHandler(object sender, ElapsedEventArgs e)
        {
            rebootRetry++;

            // 로컬에 reboot 갱신이 처리된 경우, 아직 timer_rebootHandler가 처리되는 경우 방지
            if (rebootDevMac == null)
                return;

            // 네트워크 통신이 3회 처리되도록 실패했다면
            if (rebootRetry >= 3)
            {
                clearRebootDevice();

                mainView.rebootResultNotify(false);
                return;
            }
            Device storeDev = ((MangoModel)mangoModel).getDevice(rebootDevMac.ToString());
            // A device removed from the model skips this resend but still uses up a retry.
            if (storeDev == null)
                return;

            // 네트워크 통신이 처리됨
            msgHandler.sendRebootReq(rebootDevMac, storeDev.getSendIp());
        }

        // Reboot 버튼 핸들러
        public void btnRebootHandler(PhysicalAddress mac)
        {
            // The lookup happens before the timer starts, so an unknown MAC leaves no timer
            // running and no result is reported.
            if (rebootTimer == null)
            {
                Device storeDev = ((MangoModel)mangoModel).getDevice(mac.ToString());
                if (storeDev == null)
                    return;

                rebootTimer = new System.Timers.Timer();
                rebootTimer.Interval = 1000;   // 1초 후 이벤트 발생
                rebootTimer.Elapsed += new ElapsedEventHandler(timer_rebootHandler);
                rebootTimer.Start();

                rebootDevMac = mac;

                msgHandler.sendRebootReq(mac, storeDev.getSendIp());
            }
            else
            {
                // 작업 처리하는 동안, 리부팅 요청을 또 누르는 상황
                // 실패 처리한다.
                mainView.rebootResultNotify(false);
            }
        }

        // Reboot All 버튼 핸들러
        public void btnAllRebootHandler()
        {
            // 전체 리부팅은 응답 확인하지 않고 reboot req를 일방적으로 보냄

            foreach (Device device in ((MangoModel)mangoModel).devices)
            {
                msgHandler.sendRebootReq(device.mac, device.getSendIp());
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void timer_sessionHandler(object sender, ElapsedEventArgs e)
        {
            sessionRetry++;

            // 로컬에 확인 여부 timer가 처리되지 않은 경우, 아직 timer_sessionHandler 처리되는 경우 방지
            if (sessionStatus == SESSION_NONE)
                return;

            // 네트워크 통신이 3회 처리되도록 실패했다면
            if (sessionRetry >= 3)
            {
                clearSessionInfo();

                mainView.sessionResultNotify(false);
                return;
            }
            // TX 장치, RX 장치의 session 설정 처리
            else
            {
                IPAddress txTo = connSession.txDevice.getSendIp();
                IPAddress rxTo = connSession.rxDevice.getSendIp();

                // Only the side that has not answered yet is resent, so a device that already
                // acknowledged is not asked twice.
                if (sessionStatus == SESSION_CON_REQ)
                {
                    if ((sessionRecvFlag & 0x01) == 0)
                        msgHandler.sendSessionConnReq(connSession.txDevice.mac, txTo, rxTo, connSession.rxDevice.srcPort);

                    if ((sessionRecvFlag & 0x02) == 0)
                        msgHandler.sendSessionConnReq(connSession.rxDevice.mac, rxTo, txTo, connSession.txDevice.srcPort);
                }
                else
                {
                    if ((sessionRecvFlag & 0x01) == 0)
                        msgHandler.sendSessionDisReq(connSession.txDevice.mac, txTo);

                    if ((sessionRecvFlag & 0x02) == 0)
                        msgHandler.sendSessionDisReq(connSession.rxDevice.mac, rxTo);
                }
            }
        }

        // Session 버튼 핸들러
        public void btnSessionConnHandler(Session session, bool connectionFlag)
        {
            // sessionStatus, not the timer, marks a session in progress; a second request
            // meanwhile fails at once.
            if (sessionStatus == SESSION_NONE)
            {
                sessionTimer = new System.Timers.Timer();
                sessionTimer.Interval = 1000;   // 1초 후 이벤트 발생
                sessionTimer.Elapsed += new ElapsedEventHandler(timer_sessionHandler);
                sessionTimer.Start();

                connSession = session;

                // TX 장치와 RX 장치에 session 연결을 시도함.
                IPAddress txTo = connSession.txDevice.getSendIp();
                IPAddress rxTo = connSession.rxDevice.getSendIp();
                if (connectionFlag == true)
                {
                    // The status is set before the first sends, so a reply arriving at once is not
                    // ignored as unsolicited.
                    sessionStatus = SESSION_CON_REQ;
                    msgHandler.sendSessionConnReq(session.txDevice.mac, txTo, rxTo, session.rxDevice.srcPort);
                    msgHandler.sendSessionConnReq(session.rxDevice.mac, rxTo, txTo, session.txDevice.srcPort);
                }
                else
                {
                    sessionStatus = SESSION_DIS_REQ;
                    msgHandler.sendSessionDisReq(session.txDevice.mac, txTo);
                    msgHandler.sendSessionDisReq(session.rxDevice.mac, rxTo);
                }
            }
            else
            {
                /* 작업 처리하는 동안, Session 요청을 또 누르는 상황
                실패 처리한다. */
                mainView.sessionResultNotify(false);
            }
        }
    }


}
