using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class PropertyFactoryTests
    {
        [Fact]
        public void ASelectedPhaseGetsItsPropertyObjectThatRenamesIt()
        {
            using (var document = new OccDocument())
            {
                int phase = new PhaseModel(document).CreatePhase("Milling", 23, false, false);
                var factory = new GALDELIO.CPro2DBase.OCC.Algo.PropertyFactory(document);

                object[] properties = factory.GetProperties(new List<ObjectWithComponents> { new ObjectWithComponents(phase, -1, -1) });

                var property = Assert.IsType<GALDELIO.CPro2DBase.OCC.Algo.PropertyPhase>(Assert.Single(properties));
                Assert.Equal("Milling", property.Name);
                ObjectModifiedEventArgs modified = null;
                property.ObjectsModified += (sender, args) => modified = args;
                property.Name = "Drilling";
                Assert.Equal("Drilling", document.GetObjectName(phase));
                Assert.NotNull(modified);
                Assert.Empty(factory.GetProperties(new List<ObjectWithComponents> { new ObjectWithComponents(999, -1, -1) }));
            }
        }

        /// <summary>A property shown with the phase converter, as the property view lists it.</summary>
        private sealed class PhaseHolder
        {
            [System.ComponentModel.TypeConverter(typeof(GALDELIO.CPro2DBase.OCC.Algo.PhaseTypeConverter))]
            public int Phase { get; set; }
        }

        [Fact]
        public void APhaseValueTypedAsTextInThePropertyGridIsReadBack()
        {
            using (var aGrid = new System.Windows.Forms.PropertyGrid { SelectedObject = new PhaseHolder() })
            {
                // the row the user clicks: the property's entry under the grid's root and its category
                var aRow = aGrid.SelectedGridItem;
                while (aRow.Parent != null) aRow = aRow.Parent;
                while (aRow.Label != "Phase") aRow = aRow.GridItems[0];
                var aContext = (System.ComponentModel.ITypeDescriptorContext)aRow;
                Assert.Equal(3, aRow.PropertyDescriptor.Converter.ConvertFromString(aContext, "3"));
            }
        }
    }
}
