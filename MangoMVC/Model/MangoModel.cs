/*
 * Holds the application state: devices, the tx/rx sessions and multicast groups derived from them,
 * login users and a device IP list. Every device change rebuilds sessions and groups from the
 * device list and then raises the matching events. Users are stored in a DES-encrypted file and
 * the IP list in a plain binary file. The constructor loads both files, and they are written only
 * when the save methods are called. Events are invoked without a null check, so each handler must
 * be attached before any call that changes state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Diagnostics;

namespace MangoMVC.Model
{
    #region Session Class
    public class Session
    {
        public Device txDevice{get;set;}
        public Device rxDevice{get;set;}

		public Session(Device txDevice, Device rxDevice)
		{
			this.txDevice = txDevice;
			this.rxDevice = rxDevice;
		}
		/// <summary>
		/// Two sessions are equal when both their tx and rx MACs match as strings; all other device
		/// fields are ignored.
		/// </summary>
		public bool equal(Session sess)
		{
			if (this.txDevice.mac.ToString() != sess.txDevice.mac.ToString())
				return false;
			if (this.rxDevice.mac.ToString() != sess.rxDevice.mac.ToString())
				return false;
			return true;
		}
    }
    #endregion

    #region ModelEventArgs class
    public class ModelEventArgs : EventArgs
    {
        public ModelEventArgs() { }
    }
    #endregion
    #region MangoModel class
    public class MangoModel : IMangoModel
    {
        #region model constant
        public const string USER_FILE = "user.dat";
        public const string IP_LIST = "iplist.dat";
        public const string CRYPTO_KEY = "CHANGEME";
        public const string CRYPTO_IV = "CHANGEME";
        #endregion
        #region model event define
        public event ModelHandler<IMangoModel> deviceChanged;
        public event ModelHandler<IMangoModel> groupsChanged;
        public event ModelHandler<IMangoModel> sessionsChanged;
        public event ModelHandler<IMangoModel> usersChanged;
        public event ModelHandler<IMangoModel> devIpListChanged;
        #endregion
        #region model Attribute
        public List<Device> devices { get; } // device list
        public List<Session> sessions { get; } // session list
		public List<Group> groups { get; } // group list
        public List<User> users {get;set;} // user list
        public List<IPAddress> devIpList { get; set; } // device ip list
        #endregion

        #region update function
        /// <summary>
        /// Devices on both sides must be in use and have IGMP off. An odd deviceID makes a device
        /// tx and an even one makes it rx.
        /// </summary>
        private void updateSessionInfo()
        {
            var txDevices = devices.Where(device => device.deviceID % 2 != 0 && device.deviceStatus == DEVCONSTANTS.DEV_STATUS_USE && device.igmpMode == DEVCONSTANTS.IGMP_MODE_OFF);
            var rxDevices = devices.Where(device => device.deviceID % 2 == 0 && device.deviceStatus == DEVCONSTANTS.DEV_STATUS_USE && device.igmpMode == DEVCONSTANTS.IGMP_MODE_OFF);
			
			var newSessions = (from txDevice in txDevices
							  join rxDevice in rxDevices on new{a = txDevice.getSendIp().ToString(), b = txDevice.dstIP.ToString()} equals new{a = rxDevice.dstIP.ToString(), b = rxDevice.getSendIp().ToString()}
							  select new {txDevice, rxDevice} into s
							  orderby s.txDevice.mac.ToString()
							  select new Session(s.txDevice, s.rxDevice));

			// The same count and the same pairs in the same order mean nothing changed, so the
			// list is kept and no event fires. Two empty lists also end here.
			if (this.sessions.Count == newSessions.Count())
			{
				if (sessions.Count == 0) return;
				int i = 0;
				foreach (var items in newSessions)
				{
					if (!items.equal(sessions[i])) break;
					i++;
				}
				if (i == sessions.Count) return;
			}
			// The query reads only devices, so clearing sessions first does not change what
			// AddRange enumerates.
			this.sessions.Clear();
			this.sessions.AddRange(newSessions);
			this.sessionsChanged(this, new ModelEventArgs());
		}

		/// <summary>
		/// Rebuilds all ten groups on every call. Each group holds the IGMP-on devices whose igmpIP
		/// equals that group's address, sorted by MAC; unlike sessions, deviceStatus is not
		/// checked.
		/// </summary>
		private void updateGroupInfo()
		{
			this.groups.Clear();
			for(int i=0; i<GRPCONSTANT.MAX_GROUP_NUM; i++)
			{
				var txDevices = from device in devices where device.deviceID % 2 != 0 && device.igmpMode == DEVCONSTANTS.IGMP_MODE_ON && device.igmpIP.ToString() == GRPCONSTANT.IGMP_ADDR[i] orderby device.mac.ToString() select device;
				var rxDevices = from device in devices where device.deviceID % 2 == 0 && device.igmpMode == DEVCONSTANTS.IGMP_MODE_ON && device.igmpIP.ToString() == GRPCONSTANT.IGMP_ADDR[i] orderby device.mac.ToString() select device;

				var group = new Group(i);
				group.txGroups.AddRange(txDevices);
				group.rxGroups.AddRange(rxDevices);
				this.groups.Add(group);
			}

			if (groups.Count == 0) return;

			// Raised after each rebuild, whether or not membership changed.
			this.groupsChanged(this, new ModelEventArgs());
		}
		#endregion

		#region user model control
		/// <summary>
		/// The file holds an Int32 count followed by that many ID and password pairs as
		/// length-prefixed strings, all DES-encrypted with the constant key and IV.
		/// </summary>
		private void loadUserInfo()
        {
            try
            {
                using (FileStream fileStream = new FileStream(USER_FILE, FileMode.Open))
                {
                    DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
                    desCrypto.Key = Encoding.ASCII.GetBytes(CRYPTO_KEY);
                    desCrypto.IV = Encoding.ASCII.GetBytes(CRYPTO_IV);
                    using (Stream cStream = new CryptoStream(fileStream, desCrypto.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        BinaryReader reader = new BinaryReader(cStream);
                        int count = reader.ReadInt32();
                        List<User> loadedUsers = new List<User>();
                        for (int i = 0; i < count; i++)
                        {
                            string id = reader.ReadString();
                            string password = reader.ReadString();
                            loadedUsers.Add(new User(id, password));
                        }
                        this.users = loadedUsers;
                    }
                }
            }catch(FileNotFoundException)
            {
                // A missing file is caught before the general IOException it derives from, and it
                // yields the default account. A truncated file raises EndOfStreamException, which
                // is also an IOException, and yields an empty list.
                this.users = new List<User>();
                this.users.Add(new User("mango","changeme"));
            }catch(IOException)
            {
                this.users = new List<User>();
            }catch(CryptographicException)
            {
                this.users = new List<User>();
            }

            // Whatever happened above, at least one user exists afterwards, because an empty list
            // gets the default account.
            if (this.users.Count == 0) this.users.Add(new User("mango", "changeme"));
        }
        /// <summary>
        /// Writes the same format that loadUserInfo reads and replaces any existing file; null IDs
        /// or passwords are stored as empty strings.
        /// </summary>
        public void saveUsersInfo()
        {
            FileStream fileStream = new FileStream(USER_FILE, FileMode.Create);
            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
            desCrypto.Key = Encoding.ASCII.GetBytes(CRYPTO_KEY);
            desCrypto.IV = Encoding.ASCII.GetBytes(CRYPTO_IV);
            Stream cStream = new CryptoStream(fileStream, desCrypto.CreateEncryptor(), CryptoStreamMode.Write);

            BinaryWriter writer = new BinaryWriter(cStream);
            writer.Write(this.users.Count);
            foreach (User user in this.users)
            {
                writer.Write(user.ID ?? "");
                writer.Write(user.PASSWORD ?? "");
            }
            writer.Flush();
            // Closing the crypto stream writes the final padded block. This must happen before the
            // file stream closes, or the file cannot be decrypted.
            cStream.Close();
            fileStream.Close();

        }
        #endregion
        #region device ip list control
        /// <summary>
        /// Reads an Int32 count and that many address strings. Any read or parse failure leaves an
        /// empty list, and no event is raised.
        /// </summary>
        public void loadDevIpList()
        {
            try
            {
                using (Stream fileStream = new FileStream(IP_LIST, FileMode.Open))
                {
                    BinaryReader reader = new BinaryReader(fileStream);
                    int count = reader.ReadInt32();
                    List<IPAddress> loadedIps = new List<IPAddress>();
                    for (int i = 0; i < count; i++)
                    {
                        loadedIps.Add(IPAddress.Parse(reader.ReadString()));
                    }
                    this.devIpList = loadedIps;
                }
            }catch(FileNotFoundException)
            {
                this.devIpList = new List<IPAddress>();
            }catch(IOException)
            {
                this.devIpList = new List<IPAddress>();
            }catch(FormatException)
            {
                this.devIpList = new List<IPAddress>();
            }
            
        }
        /// <summary>
        /// The unencrypted counterpart of loadDevIpList: it replaces the file with the current list
        /// in the same count-then-strings format.
        /// </summary>
        public void saveDevIpList()
        {
            Stream fileStream = new FileStream(IP_LIST, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fileStream);
            writer.Write(devIpList.Count);
            foreach (IPAddress ip in devIpList)
            {
                writer.Write(ip.ToString());
            }
            writer.Flush();
            fileStream.Close();
        }
        #endregion

        #region client method

        #region set model event handler

        /// <summary>
        /// These add subscribers. The mutating methods invoke the events directly, so calling one
        /// before its handler is attached throws NullReferenceException.
        /// </summary>
        public void attachDeviceHandler(ModelHandler<IMangoModel> handler)
        {
            this.deviceChanged += handler.Invoke;
        }
        public void attachGroupsHandler(ModelHandler<IMangoModel> handler)
        {
            this.groupsChanged += handler.Invoke;
        }
        public void attachSessionHandler(ModelHandler<IMangoModel> handler)
        {
            this.sessionsChanged += handler.Invoke;
        }
        public void attachUserHandler(ModelHandler<IMangoModel> handler)
        {
            this.usersChanged += handler.Invoke;
        }
        public void attachDevIpListHandler(ModelHandler<IMangoModel> handler)
        {
            this.devIpListChanged += handler.Invoke;
        }
        #endregion

        #region device control method
        /// <summary>
        /// Rejects a device whose MAC string is already present, logging it and returning without
        /// any event. A device with an even ID gets QP and GOP reset to zero before it is stored.
        /// </summary>
        public void addDevice(Device dev, bool isUpdate = true)
        {
            bool search = devices.Where(device => device.mac.ToString() == dev.mac.ToString()).Count() != 0;
            if (search)
            {
                Trace.WriteLine(string.Format("[MangoModel] device add fail : {0}", dev.mac.ToString()));
                return;
            }
			if (dev.deviceID % 2 == 0)
			{
				dev.QP = 0;
				dev.GOP = 0;
			}
            this.devices.Add(dev);
            // Sessions and groups are rebuilt on every add and may raise their own events even
            // when isUpdate is false, which suppresses only deviceChanged.
            updateSessionInfo();
			updateGroupInfo();
			if(isUpdate)this.deviceChanged(this, new ModelEventArgs());
        }
        public void delDeviceAll(bool isUpdate = true)
        {
            this.devices.Clear();
			updateSessionInfo();
			updateGroupInfo();
			if(isUpdate)this.deviceChanged(this, new ModelEventArgs());
        }
        /// <summary>
        /// Looks up the old MAC, so the new record may carry a different MAC; an unknown MAC is
        /// ignored without notice. QP and GOP are stored as given, unlike in addDevice.
        /// </summary>
        public void replaceDevice(PhysicalAddress mac, Device dev, bool isUpdate = true)
        {
            int index = this.devices.FindIndex(s => s.mac.ToString() == mac.ToString());
            if (index < 0) return;

            this.devices[index] = dev;
			updateSessionInfo();
			updateGroupInfo();
			if (isUpdate) this.deviceChanged(this, new ModelEventArgs());
		}
        /// <summary>
        /// Compares against PhysicalAddress.ToString, which gives hex digits without separators,
        /// such as 001122334455, so mac must use that form.
        /// </summary>
        public Device getDevice(string mac)
        {
            foreach(Device dev in this.devices)
            {
                if (dev.mac.ToString() == mac)
                    return dev;
            }
            return null;
        }
        #endregion

        #region session control method
        /// <summary>
        /// Returns the first session, in tx-MAC order, in which the device appears on either side,
        /// or null.
        /// </summary>
        public Session getSession(string mac)
        {
            foreach (Session sess in this.sessions)
            {
                if (sess.txDevice.mac.ToString() == mac)
                    return sess;
                if (sess.rxDevice.mac.ToString() == mac)
                    return sess;
            }
            return null;
        }
        #endregion
        #region group control method
        
        public Group getGroup(int index)
        {
            if (index >= GRPCONSTANT.MAX_GROUP_NUM||index<0)
            {
                return null;
            }
			// groups stays empty until the first device change runs updateGroupInfo, so even a
			// valid index can return null.
			if (groups.Count <= index) 
				return null;
            return groups[index];
        }
		#endregion

		#region user control method
		/// <summary>
		/// True when some user has exactly this ID and password, compared case-sensitively as plain
		/// strings.
		/// </summary>
		public bool isLogin(string id, string password)
        {
            int count = users.Where(user => user.ID == id && user.PASSWORD == password).Count();
            if (count == 0) return false;

            return true;
        }
        public bool addUser(string id, string password)
        {
            int users_count = users.Where(user => user.ID == id).Count();
            if (users_count != 0) return false;

            users.Add(new User(id, password));
            this.usersChanged(this, new ModelEventArgs());
            return true;
        }
        /// <summary>
        /// Matches are copied to a separate list first, because removing from users while the Where
        /// query enumerates it would throw InvalidOperationException.
        /// </summary>
        public bool delUser(string id)
        {
            IEnumerable <User> search_ids = users.Where(user => user.ID == id);

            int users_count = search_ids.Count();
            if (users_count == 0) return false;

            List<User> delUsers = new List<User>();
            foreach (User user in search_ids)
            {
                delUsers.Add(user);
            }
            foreach (User user in delUsers)
            {
                users.Remove(user);
            }
            this.usersChanged(this, new ModelEventArgs());
            return true;
        }
        /// <summary>
        /// The new ID is set first and then counted. Two or more holders mean another user already
        /// has it, so the old ID is restored and false returned. Renaming to the same ID counts one
        /// and succeeds, which updates the password. Only the first matching user is changed.
        /// </summary>
        public bool modifyUser(string old_id, string new_id, string password)
        {
            foreach (User user in users)
            {
                if (user.ID == old_id)
                {
                    user.ID = new_id;
                    
                    int user_count = users.Where(u => u.ID == new_id).Count();

                    if (user_count >= 2)
                    {
                        user.ID = old_id;
                        return false;
                    }
                    user.PASSWORD = password;
                    this.usersChanged(this, new ModelEventArgs());
                    return true;
                }
            }

            return false;
        }
        #endregion
        #region device ip list control method
        /// <summary>
        /// Addresses are compared by their string form; a duplicate returns false without an event.
        /// </summary>
        public bool addDevIpList(IPAddress devIp)
        {
            int search_result = devIpList.Where(ip => ip.ToString() == devIp.ToString()).Count();

            if(search_result == 0)
            {
                devIpList.Add(devIp);
                this.devIpListChanged(this, new ModelEventArgs());
                return true;
            }
            return false;
                
        }
        /// <summary>
        /// Uses the same copy-then-remove pattern as delUser, for the same reason.
        /// </summary>
        public bool delDevIpList(IPAddress devIp)
        {
            IEnumerable<IPAddress>search_ips = devIpList.Where(ip => ip.ToString() == devIp.ToString());
            
            int ip_count = search_ips.Count();
            if (ip_count == 0) return false;

            List<IPAddress> delDevIps = new List<IPAddress>();
            foreach(IPAddress del_ip in search_ips)
            {
                delDevIps.Add(del_ip);
            }
            foreach(IPAddress del_ip in delDevIps)
            {
                devIpList.Remove(del_ip);
            }
            this.devIpListChanged(this, new ModelEventArgs());
            return true;
        }
        /// <summary>
        /// Fails if new_ip is already listed, which includes the case where old and new are equal.
        /// Otherwise the first stored address equal to old_ip is overwritten in place through its
        /// Address property, so the list keeps the same object.
        /// </summary>
        public bool modifyDevIpList(IPAddress old_ip, IPAddress new_ip)
        {
            int search_result = devIpList.Where(ip => ip.ToString() == new_ip.ToString()).Count();

            if (search_result != 0) return false;

            foreach(IPAddress ip in devIpList)
            {
                if(ip.ToString() == old_ip.ToString())
                {
                    ip.Address = new_ip.Address;
                    this.devIpListChanged(this, new ModelEventArgs());
                    return true;
                }
            }
            return false;

        }
        #endregion

        #endregion
        #region constructor
        /// <summary>
        /// The lists must exist before loading, and the load methods run without raising events.
        /// </summary>
        public MangoModel()
        {
            devices = new List<Device>();
            groups = new List<Group>();
            sessions = new List<Session>();
            loadUserInfo();
            loadDevIpList();
        }
        #endregion
    }
    #endregion
    #region Login_User class
    [Serializable]
    public class User
    {
        public string ID { get; set; }
        public string PASSWORD { get; set; }
        #region constructor
        public User()
        {
            this.ID = "";
            this.PASSWORD = "";
        }
        public User(string id, string password)
        {
            this.ID = id;
            this.PASSWORD = password;
        }
        #endregion
    }
    #endregion
}
