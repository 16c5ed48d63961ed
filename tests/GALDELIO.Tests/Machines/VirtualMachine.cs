using System;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// The program's virtual machine type, created and initialised as the machine logic controller does
    /// it, on a settings folder of its own; messages the machine asks for are answered with Yes.
    /// </summary>
    internal static class VirtualMachine
    {
        public static PritalioController Create(string theConfigPath, PritalioTypes theType = PritalioTypes.VIRTUAL)
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            PritalioController aMachine;
            Assert.Equal(Result.Ok, PritalioController.CreatePritalioController(theType, out aMachine, HostApplication.CircuitPro));
            aMachine.EventsAndMessages.MessageNeeded += (s, m) => m.MessageResult = DialogResult.Yes;
            // the host's main form has its window before the machine invokes on it
            Form aHostForm = new Form();
            Assert.NotEqual(IntPtr.Zero, aHostForm.Handle);
            Assert.Equal(Result.Ok, aMachine.InitClient(aHostForm, theConfigPath, null));
            return aMachine;
        }

        /// <summary>Connects and starts the machine up, as the host does before any job.</summary>
        public static PritalioController Connected()
        {
            var aMachine = Create(NewConfigPath());
            Assert.Equal(Result.Ok, aMachine.Connection.ConnectDevice(true));
            Assert.Equal(Result.Ok, aMachine.Startup.StartUp());
            return aMachine;
        }

        public static string NewConfigPath()
        {
            return Path.Combine(Path.GetTempPath(), "VirtualMachine" + Guid.NewGuid().ToString("N"));
        }
    }
}
