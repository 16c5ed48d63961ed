using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class MillingBaseTests
    {
        /// <summary>A drilling job as the machining operations run it on the 2D base: its sources, then its phase.</summary>
        private sealed class Drilling : OperationMillingBase
        {
            public IList<int> Sources;
            public int Phase, PhaseAgain;
            public Drilling() : base((int)OperationID2DBase.ConvertPathToToolpath) { }
            protected override void startOperation()
            {
                checkSourceObjects(ref Sources, -1);
                Phase = getPhaseByTechnology(PhaseID.DrillingPlated, true);
                PhaseAgain = getPhaseByTechnology(PhaseID.DrillingPlated, true);
            }
            protected override void stopOperation() { }
            protected override void abortOperation() { }
            protected override void commitOperation() { }
            protected override void resumeOperation() { }
            protected override void suspendOperation() { }
        }

        [Fact]
        public void AMachiningJobDropsObjectsOnLayersWithoutTechnologyOrPhaseAndFindsOrCreatesItsPhaseOnce()
        {
            using (var aDocument = new OccDocument())
            {
                Stack2D.Host(aDocument);
                var aLayers = new LayerModel(aDocument);
                var aGeometry = new GeomBuildModel(aDocument);
                int aPhase = new PhaseModel(aDocument).CreatePhase("Milling", (int)PhaseID.MillingTop, false, false);
                int aDrill = aLayers.CreateNewLayer("Drill"), anUnknown = aLayers.CreateNewLayer("Notes"), aLoose = aLayers.CreateNewLayer("Loose");
                aLayers.SetTechnology(aDrill, LayerModel.TD_DRILLING);
                aLayers.SetTechnology(aLoose, LayerModel.TD_DRILLING);
                aLayers.SetPhaseID(aDrill, aPhase);
                aLayers.SetPhaseID(anUnknown, aPhase);
                int aHole = aGeometry.CreateCircle(aDrill, 1, 1, 0.5, true, false);
                var anOperation = new Drilling
                {
                    Sources = new List<int> { aHole, aGeometry.CreateCircle(anUnknown, 2, 2, 0.5, true, false), aGeometry.CreateCircle(aLoose, 3, 3, 0.5, true, false) }
                };

                anOperation.Start();
                Assert.Equal(new[] { aHole }, anOperation.Sources);
                Assert.False(string.IsNullOrEmpty(anOperation.WarningMessage));
                Assert.NotEqual(aPhase, anOperation.Phase);
                Assert.Equal((int)PhaseID.DrillingPlated, new PhaseModel(aDocument).GetPhaseInfo(anOperation.Phase).Technology);
                Assert.Equal(anOperation.Phase, anOperation.PhaseAgain);
            }
        }
    }
}
