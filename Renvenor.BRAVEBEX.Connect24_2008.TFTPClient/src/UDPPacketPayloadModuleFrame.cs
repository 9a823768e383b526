/*
 * Describes one module frame inside a device payload: its identity, hardware and software
 * variants, market and customer codes, and the images it carries, mostly as strings. GetHashCode
 * packs the numeric module ID and slot into one integer, and GetConnect24MarketID joins the three
 * market-related strings into one key.
 */
using System;

#region NameSpaces Referenced

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion NameSpaces referenced

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    /// <summary>
    /// Encapsulates UDP Packet Module Frame
    /// </summary>
    [Serializable()]
    [DataContract]
    public class UDPPacketPayloadModuleFrame
    {
        private string _mModuleFrameLength;

        [DataMember]
        public string ModuleFrameLength
        {
            get { return _mModuleFrameLength; }
            set { _mModuleFrameLength = value; }
        }

        private string _mModuleID;

        [DataMember]
        public string ModuleID
        {
            get { return _mModuleID; }
            set { _mModuleID = value; }
        }

        private string _mSlot;

        [DataMember]
        public string Slot
        {
            get { return _mSlot; }
            set { _mSlot = value; }
        }

        private string _mHardwareId;

        [DataMember]
        public string HardwareID
        {
            get { return _mHardwareId; }
            set { _mHardwareId = value; }
        }

        private string _mHardwareRev;

        [DataMember]
        public string HardwareRev
        {
            get { return _mHardwareRev; }
            set { _mHardwareRev = value; }
        }

        private string _mGlassID_HardwareVariant;

        [DataMember]
        public string GlassID_HardwareVariant
        {
            get { return _mGlassID_HardwareVariant; }
            set { _mGlassID_HardwareVariant = value; }
        }

        private string _mSoftwareVariant;

        [DataMember]
        public string SoftwareVariant
        {
            get { return _mSoftwareVariant; }
            set { _mSoftwareVariant = value; }
        }

        private string _mMarketID;

        [DataMember]
        public string MarketID
        {
            get { return _mMarketID; }
            set { _mMarketID = value; }
        }

        private string _mMarketApproval;

        [DataMember]
        public string MarketApproval
        {
            get { return _mMarketApproval; }
            set { _mMarketApproval = value; }
        }

        private string _mCustomerID;

        [DataMember]
        public string CustomerID
        {
            get { return _mCustomerID; }
            set { _mCustomerID = value; }
        }

        /// <summary>
        /// NumberOfImages is stored on its own and not derived from ImageFiles, so the two can
        /// disagree.
        /// </summary>
        private string _mNumber_Of_Images;

        [DataMember]
        public string NumberOfImages
        {
            get { return _mNumber_Of_Images; }
            set { _mNumber_Of_Images = value; }
        }

        private List<ImageFile> _mImageFiles;

        [DataMember]
        public List<ImageFile> ImageFiles
        {
            get { return _mImageFiles; }
            set { _mImageFiles = value; }
        }

        /// <summary>
        /// Equals is not overridden in this class, so frames still compare by reference and this
        /// hash does not make two frames with the same module and slot equal.
        /// </summary>
        public override int GetHashCode()
        {
            int iModuleID = 0;
            int iSlot = 0;
            // TryParse leaves 0 when parsing fails, so a null or non-numeric slot or module ID
            // counts as 0.
            int.TryParse(Slot, out iSlot);
            int.TryParse(ModuleID, out iModuleID);
            // The module ID is shifted above the low 8 bits and the slot fills those bits, so
            // module 3 in slot 2 gives 3<<8 | 2 = 770. A slot above 255 runs into the module bits,
            // so different frames can share a hash.
            return (iModuleID << 8 | iSlot);
        }

        public string GetConnect24MarketID()
        {
            // The parts are joined with no separator, and a null part adds nothing, so "12" + null
            // + "3" gives "123".
            return MarketID + MarketApproval + CustomerID; 
        }
    }
}
