/*
 * Holds four values together: a server ID string, an unsigned entity ID and two strings named D1
 * and D2. It has read-write properties and no logic of its own.
 */
using System.Xml.Serialization;

namespace QsmClientLibrary
{
    class QsmShareModel
    {
        /// <summary>
        /// The only constructor needs all four values; none are checked, so nulls are stored as
        /// given.
        /// </summary>
        public QsmShareModel(string serverId, uint entityId, string D1, string D2)
        {
            serverId_ = serverId;
            entityId_ = entityId;
            D1_ = D1;
            D2_ = D2;
        }
        public string ServerId
        {
            get { return serverId_; }
            set { serverId_ = value; }
        }
        public uint EntityId
        {
            get { return entityId_; }
            set { entityId_ = value; }
        }
        public string D1
        {
            get { return D1_; }
            set { D1_ = value; }
        }
        public string D2
        {
            get { return D2_; }
            set { D2_ = value; }
        }
        private string serverId_;
        private uint entityId_;
        private string D1_;
        private string D2_;
    }
}
