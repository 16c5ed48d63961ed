using System.Collections.Generic;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class MaterialParametersTests
    {
        [Fact]
        public void ASizeEnteredInTheMaterialDialogHandsOnTheUpperCornerAndABoardJobPutsTheCornersOnZeroLevel()
        {
            using (var aDialog = new FormMaterialParameters())
            {
                var aCorners = new List<Point4DEventArgs>();
                int aModeChanges = 0;
                aDialog.UpperRightChanged += (s, e) => aCorners.Add(e);
                aDialog.ApplicationModeChanged += (s, e) => aModeChanges++;
                aDialog.MaterialLowerCorner = new Point3D(10, 20, -1.5);
                aDialog.MaterialUpperCorner = new Point3D(60, 50, -1.2);
                aDialog.MaterialSize = new Point2D(50, 30);
                Assert.Empty(aCorners);

                ((CProNumericUpDown)aDialog.Controls.Find("mySizeX", true)[0]).Value = 80;
                Assert.Single(aCorners);
                Assert.Equal(new[] { 90.0, 50, -1.5 }, new[] { aCorners[0].X, aCorners[0].Y, aCorners[0].Z });

                aDialog.IsPCB = true;
                Assert.Equal(0.0, aDialog.MaterialLowerCorner.Z);
                Assert.Equal(0.0, aDialog.MaterialUpperCorner.Z);
                Assert.True(aModeChanges > 0);
            }
        }
    }
}
