/*
 * Holds one set of tool depth sensor calibration values for milling: the sensor value, calibrated
 * milling width, calibrated offset, a user offset, and two Z2 offsets. A new package starts at
 * sentinel values, so it is not well defined until the sensor value, width and calibrated offset
 * are set. DeepCopy copies every field into another instance, and IsWellDefined checks whether the
 * calibration is usable.
 */
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public class ToolDepthSensor_MillingValuePackage
    {
        /// <summary>
        /// Both start at -9999 and are set only through the Z2Offset1 and Z2Offset2 properties or
        /// by DeepCopy.
        /// </summary>
        private double m_Z2Offset1, m_Z2Offset2;

        /// <summary>value to which tools are adjusted in the sensor</summary>
        [System.ComponentModel.Description("value to which tools are adjusted in the sensor")]
        public double SensorValue_V { get { return m_SensorValue_V; } set { m_SensorValue_V = value; } }
        private double m_SensorValue_V;

        public double CalibratedMillingWidth_mm { get { return m_CalibratedMillingWidth_mm; } set { m_CalibratedMillingWidth_mm = value; } }
        private double m_CalibratedMillingWidth_mm;


        /// <summary>difference between z2 position where the wanted sensor value is reached and the Z2 position where the calibrated milling width is reached for the defined</summary>
        [System.ComponentModel.Description("difference between z2 position where the wanted sensor value is reached and the Z2 position where the calibrated milling width is reached for the defined")]
        public double CalibratedOffset_mm { get { return m_CalibratedOffset_mm; } set { m_CalibratedOffset_mm = value; } }
        private double m_CalibratedOffset_mm;


        /// <summary>User generated general offset for all tools of this type</summary>
        [System.ComponentModel.Description("User generated general offset for all tools of this type")]
        public double UserGeneralOffset_mm { get { return m_UserGeneralOffset_mm; } set { m_UserGeneralOffset_mm = value; } }
        private double m_UserGeneralOffset_mm;


        /// <summary>
        /// The defaults make IsWellDefined false, because -1, -1 and -9999 all fail its checks; the
        /// user offset starts at 0.
        /// </summary>
        public ToolDepthSensor_MillingValuePackage()
        {
            m_Z2Offset1 = -9999;
            m_Z2Offset2 = -9999;

            m_SensorValue_V = -1;
            m_CalibratedMillingWidth_mm = -1;
            m_CalibratedOffset_mm = -9999;
            m_UserGeneralOffset_mm = 0;
        }
        
        /// <summary>
        /// Calls object's ToString, which gives the type name rather than any of the values.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        public static void DeepCopy(ToolDepthSensor_MillingValuePackage theInput, ref ToolDepthSensor_MillingValuePackage theOutput)
        {
            // A null input also replaces an existing output with null.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }

            // An existing output is overwritten in place, so other references to that instance see
            // the copied values.
            if (theOutput == null)
            {
                theOutput = new ToolDepthSensor_MillingValuePackage();
            }

            theOutput.m_Z2Offset1 = theInput.m_Z2Offset1;
            theOutput.m_Z2Offset2 = theInput.m_Z2Offset2;

            theOutput.m_SensorValue_V = theInput.m_SensorValue_V;
            theOutput.m_CalibratedMillingWidth_mm = theInput.m_CalibratedMillingWidth_mm;
            theOutput.m_CalibratedOffset_mm = theInput.m_CalibratedOffset_mm;
            theOutput.m_UserGeneralOffset_mm = theInput.m_UserGeneralOffset_mm;
        }

        public bool IsWellDefined
        {
            get
            {
                // A sensor value of 0 passes, but the offset and width must be above 0; the Z2
                // offsets and user offset are not checked.
                return m_SensorValue_V >= 0 && m_CalibratedOffset_mm > 0 && m_CalibratedMillingWidth_mm > 0;
            }
        }

        public double Z2Offset1
        {
            get
            {
                return m_Z2Offset1;
            }
            set
            {
                m_Z2Offset1 = value;
            }
        }
        public double Z2Offset2
        {
            get
            {
                return m_Z2Offset2;
            }
            set
            {
                m_Z2Offset2 = value;
            }
        }
    }
}
