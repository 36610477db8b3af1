/*
 * Maps group slots 0 to 9 to fixed multicast addresses and keeps, for each slot, the devices of
 * that group split into tx and rx lists.
 */
using System.Collections.Generic;
using System.Net;

namespace MangoMVC.Model
{
    public class GRPCONSTANT
    {
        /// <summary>
        /// Index i of this array is the address of group i; its ten entries match MAX_GROUP_NUM.
        /// </summary>
        public static readonly string[] IGMP_ADDR = { "225.1.1.2", "225.1.1.3", "225.1.1.4","225.1.1.5","225.1.1.6","225.1.1.7","225.1.1.8","225.1.1.9","225.1.1.10","225.1.1.11"};
        public const int MAX_GROUP_NUM = 10;
    }

    public class Group
    {
        public int groupID { get; set; }
        public List<Device> txGroups { get; set; }
        public List<Device> rxGroups { get; set; }
        public IPAddress igmpAddress { get; set; }
        #region constructor
        public Group(int groupIndex)
        {
            this.txGroups = new List<Device>();
            this.rxGroups = new List<Device>();
            // An out-of-range index gives groupID -1 and a null address, but both lists are still
            // created.
            if(groupIndex >= 0 && groupIndex < GRPCONSTANT.MAX_GROUP_NUM)
            {
                this.igmpAddress = IPAddress.Parse(GRPCONSTANT.IGMP_ADDR[groupIndex]);
                this.groupID = groupIndex;
            }else
            {
                this.igmpAddress = null;
                this.groupID = -1;
            }
            
        }
        #endregion
    }
}
