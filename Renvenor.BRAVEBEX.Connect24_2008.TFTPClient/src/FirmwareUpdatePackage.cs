/*
 * Pairs a package name and id with its list of firmware devices, and can reduce that list to one
 * entry per type and version.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class FirmwareUpdatePackage
    {
        private string _name;
        private string _packageId;
        private List<FirmwareDevice> _firmwareDeviceList;

        public FirmwareUpdatePackage()
        {
            FirmwareDeviceList = new List<FirmwareDevice>();
        }

        [DataMember]
        public string Name { get => _name; set => _name = value; }

        [DataMember]
        public string PackageId { get => _packageId; set => _packageId = value; }

        [DataMember]
        public List<FirmwareDevice> FirmwareDeviceList { get => _firmwareDeviceList; set => _firmwareDeviceList = value; }

        /// <summary>
        /// Returns the first entry for each Type and Version pair, in original order, with a
        /// case-sensitive match. For example, [A 1 f1, A 1 f2, B 1] yields [A 1 f1, B 1]. A null
        /// list throws.
        /// </summary>
        public List<FirmwareDevice> GetCondensedFirmwareDeviceList()
        {
            return FirmwareDeviceList.
                                    GroupBy(t => new { t.Type, t.Version }). // items with same type and version
                                    Select(g => g.FirstOrDefault()). // only one for each selection            
                                    ToList();
        }
    }
}
