using System;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// The tool magazine's pick on the connected virtual machine: the changer fetches the tool of a
    /// taught holder spot beside the working area, as the magazine operation asks the tool controller.
    /// </summary>
    public class ToolMagazineTests
    {
        [Fact]
        public void PickedSpotBecomesTheActiveTool()
        {
            PritalioController aMachine = VirtualMachine.Connected();
            try
            {
                // holder spots and change height as the set-up teaches them: behind the working area
                var aMagazine = aMachine.ToolController.ToolHolderMagazine;
                for (int i = 1; i <= aMagazine.Count; i++)
                    aMagazine[i].Position = new Point2D(10 * i, 300);
                aMachine.PritalioSettings.ToolMagazineChangeHeight_mm = 30;

                Assert.Equal(Result.Success, aMachine.ToolController.ExchangeTool(1, PritalioToolType.DRILLING));
                Assert.Equal(1, aMachine.ToolController.ActiveToolId);
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
            }
        }

        /// <summary>
        /// The magazine file that a forced load writes where none is found is read back by the next forced load:
        /// every placed spot keeps its position and its Z position (before, the X=, Y= and Opt_ZPosition= lines
        /// that the writer writes were not recognised, so the magazine came back as one holder).
        /// </summary>
        [Fact]
        public void AForcedLoadReadsBackTheMagazineFileItWrote()
        {
            PritalioController aMachine = VirtualMachine.Connected();
            string aFile = Path.Combine(Path.GetTempPath(), "Magazine" + Guid.NewGuid().ToString("N") + ".tls");
            try
            {
                var aTools = aMachine.ToolController;
                int aCount = aTools.ToolHolderMagazine.Count;
                for (int i = 1; i <= aCount; i++)
                {
                    aTools.ToolHolderMagazine[i].Position = new Point2D(10 * i, 300);
                    aTools.ToolHolderMagazine[i].Opt_ZPosition = i;
                }
                aMachine.PritalioSettings.TLSFile = aFile;
                Assert.Equal(Result.Ok, aTools.LoadToolHolderMagazineSettings(true));
                Assert.True(File.Exists(aFile));
                for (int i = 0; i < aCount; i++)
                    aTools.ToolHolderMagazine.UnderlyingSpots[i] = new ToolHolderMagazineSpot();

                Assert.Equal(Result.Ok, aTools.LoadToolHolderMagazineSettings(true));
                Assert.Equal(aCount, aTools.ToolHolderMagazine.Count);
                for (int i = 1; i <= aCount; i++)
                {
                    Assert.Equal(10 * i, aTools.ToolHolderMagazine[i].Position.X);
                    Assert.Equal(300, aTools.ToolHolderMagazine[i].Position.Y);
                    Assert.Equal(i, aTools.ToolHolderMagazine[i].Opt_ZPosition);
                }
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
                File.Delete(aFile);
            }
        }
    }
}
