using System;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// The beam's power map as the recalculation dialog uses it: nodes added per frequency and
    /// power control input, read back in order, measured powers corrected.
    /// </summary>
    public class PowermapTests
    {
        private static IPowermapBuilder NewPowermap()
        {
            Type aType = typeof(IPowermapBuilder).Assembly.GetType("GALDELIOPowermapNET", true);
            return (IPowermapBuilder)Activator.CreateInstance(aType, true);
        }

        private static PowermapNode Node(double fFreq, double fParam2, double fPower)
        {
            return new PowermapNode { fFreq = fFreq, fParam2 = fParam2, fPower = fPower };
        }

        [Fact]
        public void NodesComeBackByFrequencyAndInputAndRoughPowersAreCorrected()
        {
            IPowermapBuilder aMap = NewPowermap();
            Assert.Equal(0, aMap.AddNode(Node(20, 0.8, 9.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.5, 4.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.9, 3.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.1, 1.0), false));
            Assert.Equal(2001, aMap.AddNode(Node(10, 0.5, 7.0), false));

            int nCount = 0;
            aMap.GetNodeCount(ref nCount);
            Assert.Equal(4, nCount);

            aMap.CorrectPMData();
            PowermapNode aNode = new PowermapNode();
            double[,] aExpected = { { 10, 0.1, 1.0 }, { 10, 0.5, 4.0 }, { 10, 0.9, 4.0 }, { 20, 0.8, 9.0 } };
            for (int i = 0; i < nCount; i++)
            {
                Assert.Equal(0, aMap.GetNode(i, ref aNode));
                Assert.Equal(aExpected[i, 0], aNode.fFreq);
                Assert.Equal(aExpected[i, 1], aNode.fParam2);
                Assert.Equal(aExpected[i, 2], aNode.fPower);
            }

            Assert.Equal(0, aMap.EditNode(Node(20, 0.8, 8.5)));
            Assert.Equal(2004, aMap.EditNode(Node(30, 0.8, 1.0)));
            aMap.GetNode(3, ref aNode);
            Assert.Equal(8.5, aNode.fPower);
        }
    }
}
