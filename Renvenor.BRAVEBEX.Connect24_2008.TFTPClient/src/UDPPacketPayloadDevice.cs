using System;

#region NameSpaces Referenced

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion NameSpaces referenced

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    /// <summary>
    /// Encapsulates UDP Packet Device 
    /// </summary>
    [Serializable()]
    [DataContract]
    public class UDPPacketPayloadDevice
    {
        /// <summary>
        /// All wire fields are strings. Counts such as NumOfBlocks and BlockNum are only converted
        /// where a property like LastBlockReceived parses them.
        /// </summary>
        private string _mHeader;

        [DataMember]
        public string Header
        {
            get { return _mHeader; }
            set { _mHeader = value; }
        }

        private string _mNumOfBlocks;

        [DataMember]
        public string NumOfBlocks
        {
            get { return _mNumOfBlocks; }
            set { _mNumOfBlocks = value; }
        }

        private string _mBlockNum;

        [DataMember]
        public string BlockNum
        {
            get { return _mBlockNum; }
            set { _mBlockNum = value; }
        }

        private string _mBlockID;

        [DataMember]
        public string BlockID
        {
            get { return _mBlockID; }
            set { _mBlockID = value; }
        }

        private string _mNumOfModuleFrames;

        [DataMember]
        public string NumOfModuleFrames
        {
            get { return _mNumOfModuleFrames; }
            set { _mNumOfModuleFrames = value; }
        }

        /// <summary>
        /// This list is not created here and stays null until it is assigned.
        /// </summary>
        private List<UDPPacketPayloadModuleFrame> _mModuleFrameList;

        [DataMember]
        public List<UDPPacketPayloadModuleFrame> ModuleFrameList
        {
            get { return _mModuleFrameList; }
            set { _mModuleFrameList = value; }
        }

        /// <summary>
        /// This property is computed, not stored. It has no DataMember, so it is never serialized
        /// and always depends on NumOfBlocks and BlockNum.
        /// </summary>
        public bool LastBlockReceived
        {
            get
            {
                // A null, empty, non-numeric or overflowing NumOfBlocks leaves this at 0, and the
                // property then reports false.
                int numOfBlocks = 0;
                int.TryParse(NumOfBlocks, out numOfBlocks);
                int blockNum = 0;
                int.TryParse(BlockNum, out blockNum);
                // Blocks are numbered from 1, so the last one carries the block count: "3" of "3"
                // is the last block, "1" of "3" is not.
                return (numOfBlocks > 0 && blockNum == numOfBlocks);
            }
        }
    }
}
