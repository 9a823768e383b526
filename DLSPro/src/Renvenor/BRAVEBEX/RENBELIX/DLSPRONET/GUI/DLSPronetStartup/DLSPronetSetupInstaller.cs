/*
 * Runs as an installer step that edits the executing assembly's .config file in place after the
 * base install has run. It reads the InstallationType appSetting to choose a mode. StandAlone
 * fills an empty HardwareKey setting with the value from HardwareKey.GetHardwareKey. Any other
 * value, or no such setting, selects network mode, which points three appSettings values and three
 * client endpoints at this machine's name. The document is saved only at the end, so an exception
 * raised earlier leaves the file unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Security.Principal;
using System.Xml;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;


namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSPronetStartup
{
    [System.ComponentModel.RunInstaller(true)]
    public class DLSPronetSetupInstaller : Installer
    {
        private System.ComponentModel.Container components;

        public DLSPronetSetupInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /*
         * Called during installation process
         */
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            var machineName = Environment.MachineName;
            // This value is fetched in both modes, but only standalone mode writes it into the
            // config.
            var hk = HardwareKey.GetHardwareKey();

            // Location is the full path of this assembly, so appending .config gives its
            // configuration file; for example, App.exe becomes App.exe.config.
            var codeBase = Assembly.GetExecutingAssembly().Location;
            var cofigFile = new FileInfo(codeBase + ".config");
            if(!cofigFile.Exists)
            {
                throw new InstallException("Missing config file - " + cofigFile.Name);
            }
            var xd = new XmlDocument();
            xd.Load(cofigFile.FullName);

            bool standAloneMode = false;
            // Searches appSettings for an InstallationType entry equal to StandAlone and stops at
            // the first match; any other value leaves network mode selected.
            foreach(XmlNode xn in xd["configuration"]["appSettings"])
            {
                if (xn.Name == "add" && xn.Attributes.GetNamedItem("key").Value == "InstallationType")
                {
                    var installationType = xn.Attributes.GetNamedItem("value").Value;
                    if(installationType.Equals("StandAlone"))
                    {
                        standAloneMode = true;
                        break;
                    }
                }
            }

            if(standAloneMode)
            {
                foreach (XmlNode xn in xd["configuration"]["appSettings"])
                {
                    //write hardware key
                    if (xn.Name == "add" && xn.Attributes.GetNamedItem("key").Value == "HardwareKey" && xn.Attributes.GetNamedItem("value").Value.Length == 0)
                    {
                        // Only an empty HardwareKey value is filled, so a key already present in
                        // the config is kept.
                        xn.Attributes.GetNamedItem("value").Value = hk;
                    }
                }
            }
            //network mode
            else
            {
                // Rewrites the AccountManager, PDSWebService and ServerClientLogFileSharedPath
                // values so that they name this machine; all other keys are left untouched.
                foreach (XmlNode xn in xd["configuration"]["appSettings"])
                {
                    //point server addresses at this machine
                    if(xn.Name == "add")
                    {
                        if (xn.Attributes.GetNamedItem("key").Value == "AccountManager")
                        {
                            xn.Attributes.GetNamedItem("value").Value = String.Format("http://{0}:51008/DLSPRODAL/AccountManager", machineName);
                        }
                        if (xn.Attributes.GetNamedItem("key").Value == "PDSWebService")
                        {
                            xn.Attributes.GetNamedItem("value").Value = String.Format("http://{0}/CAPSWebService/PDSIntegrationService.asmx", machineName);
                        }
                        if (xn.Attributes.GetNamedItem("key").Value == "ServerClientLogFileSharedPath")
                        {
                            // The escaped string builds a UNC path made of the machine name
                            // followed by the clientLogs share.
                            xn.Attributes.GetNamedItem("value").Value = String.Format("\\\\{0}\\clientLogs", machineName);
                        }
                    }
                }
                //fix endpoint addresses
                foreach (XmlNode xn in xd["configuration"]["system.serviceModel"]["client"])
                {
                    if(xn.Name == "endpoint")
                    {
                        // Only the three listed localhost endpoints are changed, and an endpoint
                        // with any other address keeps it.
                        var ep = xn.Attributes.GetNamedItem("address").Value;
                        if(ep == "net.tcp://localhost:51007/AuthenticationServer" ||
                           ep ==  "net.tcp://localhost:51009/DLSPROData" ||
                           ep ==  "net.tcp://localhost:51010/DLSPROEventsManager" )
                            {
                            // Replace swaps each occurrence of localhost in the address and leaves
                            // the scheme, port and path as they were.
                            xn.Attributes.GetNamedItem("address").Value = xn.Attributes.GetNamedItem("address").Value.Replace("localhost", machineName);
                         }
                    }
                }
            }
            // Writes the changes back over the same file they were read from.
            xd.Save(cofigFile.FullName);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
