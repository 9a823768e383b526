/*
 * Identifies one image file by an id and a version string, as used in the ImageFiles lists of
 * Device and Firmware.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class ImageFile
    {
        private string _imageFileID;
        private string _imageFileVer;

        [DataMember]
        public string ImageFileID { get => _imageFileID; set => _imageFileID = value; }

        [DataMember]
        public string ImageFileVer { get => _imageFileVer; set => _imageFileVer = value; }
    }
}
