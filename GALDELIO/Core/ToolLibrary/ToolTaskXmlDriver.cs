/*
 * Converts a ToolTask between its properties and the flat key/value dictionaries that the
 * XmlSerializeDriver base exchanges with the XML layer. On read, SetObjectValues takes the Enabled
 * and Name entries and then passes the same string dictionary to either SetPritalioValues or
 * SetLaserValues, chosen by the static GALDELIOToolLibrary.ConfigurationType. On write,
 * GetObjectValues adds Enabled and Name and calls the matching getter. Child elements travel
 * separately: ObtainChildren emits the parameter set and the XML keys of the tool class and
 * material, and InstallChild rebuilds them on load. Because the branch is picked at call time, a
 * file has to be read under the same configuration it was written with.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.ToolLibrary.Langcodes;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.ToolLibrary.Xml;

namespace GALDELIO.Core.ToolLibrary
    {
    /// <summary>
    /// This driver maps a ToolTask to and from a flat string dictionary for the XML serializer.
    /// Which parameter set it uses, pritalio or laser, depends on the library configuration, and
    /// its children are the parameter set, tool class and material.
    /// </summary>
    public class ToolTaskXmlDriver : XmlSerializeDriver
        {

        #region Xml import and export

        /// <summary>
        /// Set laser tool parameters from dictionary.
        /// </summary>
        /// <param name="theObject">device settings.</param>
        /// <param name="theValues">dictionary of laser tool parameters.</param>
        /// <returns>true if success</returns>
        public bool SetLaserValues(ToolTask theObject, Dictionary<string, string> theValues) 
            {
            // Stays false only when theObject is null; a non-null object always yields true, even
            // if no key matched at all.
            bool retval = false;
            // Reused as the out target for every TryGetValue below, so it only ever holds the
            // string of the most recent successful lookup.
            string sValue;

            // Only theObject is checked; theValues must not be null, or the first TryGetValue
            // throws.
            if (theObject != null)
                {
                // Every laser key is optional: a missing key leaves that property as it already
                // was on theObject, so entries absent from an older file keep the instance's
                // existing value. The text of each entry is converted by the base class parse
                // helpers.
                if (theValues.TryGetValue(LangcodeXml.AirPressure, out sValue))
                    theObject.AirPressure = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Power, out sValue))
                    theObject.Power = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Frequency, out sValue))
                    theObject.Frequency = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.TimeToStabilize, out sValue))
                    theObject.TimeToStabilize = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.FocusHeight, out sValue))
                    theObject.FocusHeight = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.CurrentAmperage, out sValue))
                    theObject.CurrentAmperage = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PulseWidth, out sValue))
                    theObject.PulseWidth = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.JumpSpeed, out sValue))
                    theObject.JumpSpeed = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.JumpDelay, out sValue))
                    theObject.JumpDelay = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.MarkSpeed, out sValue))
                    theObject.MarkSpeed = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.MarkDelay, out sValue))
                    theObject.MarkDelay = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonDelay, out sValue))
                    theObject.PolygonDelay = ParseDoubleValue(sValue);
                // The two laser delays are parsed as integers, unlike the neighbouring timing
                // values, which are doubles; this matches the int values GetLaserValues writes for
                // them.
                if (theValues.TryGetValue(LangcodeXml.LaserOffDelay, out sValue))
                    theObject.LaserOffDelay = ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.FocusHeight, out sValue))
                    theObject.FocusHeight = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.LaserOnDelay, out sValue))
                    theObject.LaserOnDelay = ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Outwart, out sValue))
                    theObject.Outwart = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.InnerDiam, out sValue))
                    theObject.InnerDiam = ParseDoubleValue(sValue);
                // FileName is the only laser entry taken verbatim, with no parse helper applied to
                // the string.
                if (theValues.TryGetValue(LangcodeXml.FileName, out sValue))
                    theObject.FileName = sValue;
                if (theValues.TryGetValue(LangcodeXml.DiamFactor, out sValue))
                    theObject.DiamFactor = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.NoOfTurns, out sValue))
                    theObject.NoOfTurns = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Wobble, out sValue))
                    theObject.Wobble = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.WobbleAmp, out sValue))
                    theObject.WobbleAmp = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.WobbleFreq, out sValue))
                    theObject.WobbleFreq = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.AmplitudeDistance, out sValue))
                    theObject.AmplitudeDistance = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Delay, out sValue))
                    theObject.Delay = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Repeat, out sValue))
                    theObject.Repeat = ParseDoubleValue(sValue);
                // Enum properties are stored as their underlying integer and cast back, so a
                // DrillType written as 2 by GetLaserValues is read as (DrillType)2. The cast does
                // not check that the number names a defined member, so an unknown integer still
                // becomes a DrillType value.
                if (theValues.TryGetValue(LangcodeXml.DrillType, out sValue))
                    theObject.DrillType = (DrillType)ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.StartMoves, out sValue))
                    theObject.StartMoves = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.StartMovesLen, out sValue))
                    theObject.StartMovesLen = ParseDoubleValue(sValue);
                // The scanner move types here and below follow the same integer round trip as
                // DrillType.
                if (theValues.TryGetValue(LangcodeXml.StartMoveType, out sValue))
                    theObject.StartMoveType = (ScannerMoveType)ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.EndMoves, out sValue))
                    theObject.EndMoves = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.EndMovesLen, out sValue))
                    theObject.EndMovesLen = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.EndMoveType, out sValue))
                    theObject.EndMoveType = (ScannerMoveType)ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonMoves, out sValue))
                    theObject.PolygonMoves = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonStartMovesLen, out sValue))
                    theObject.PolygonStartMovesLen = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonStartMoveType, out sValue))
                    theObject.PolygonStartMoveType = (ScannerMoveType)ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonEndMovesLen, out sValue))
                    theObject.PolygonEndMovesLen = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonEndMoveType, out sValue))
                    theObject.PolygonEndMoveType = (ScannerMoveType)ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonMinAngleEnable, out sValue))
                    theObject.PolygonMinAngleEnable = ParseBoolValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.PolygonMinAngle, out sValue))
                    theObject.PolygonMinAngle = ParseDoubleValue(sValue);
                // The four hatch values are plain doubles and are stored as parsed, with no range
                // check in this method.
                if (theValues.TryGetValue(LangcodeXml.HatchBeamCompensation, out sValue))
                    theObject.HatchBeamCompensation = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.HatchOverlap, out sValue))
                    theObject.HatchOverlap = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.HatchPulseOverlap, out sValue))
                    theObject.HatchPulseOverlap = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.HatchStretchFactor, out sValue))
                    theObject.HatchStretchFactor = ParseDoubleValue(sValue);

                // Reached whenever theObject is non-null, regardless of how many keys were present
                // or what the parse helpers returned.
                retval = true;
                }

            // Callers learn of a null theObject only through this false; keys that were missing
            // are not reported.
            return retval;
            }

        /// <summary>
        /// Get laser tool parameters.
        /// </summary>
        /// <param name="theObject">device settings.</param>
        /// <param name="theValues">dictionary to add laser tool parameters to.</param>
        /// <returns>true if succeeded</returns>
        public bool GetLaserValues(ToolTask theObject, ref Dictionary<string, object> theValues)
            {
            // Returned only for a null theObject; the success path returns true directly.
            bool retval = false;

            // Nothing is added when theObject is null, so the caller's dictionary is left
            // unchanged.
            if (theObject != null)
                {

                // Dictionary.Add throws ArgumentException on an existing key, so theValues must
                // not already hold any of these laser keys; GetObjectValues adds only Enabled and
                // Name beforehand. Values are added boxed as their native types, and turning them
                // into text is left to the serializer.
                theValues.Add(LangcodeXml.AirPressure, theObject.AirPressure);
                theValues.Add(LangcodeXml.Power, theObject.Power);
                theValues.Add(LangcodeXml.Frequency, theObject.Frequency);
                theValues.Add(LangcodeXml.TimeToStabilize, theObject.TimeToStabilize);
                theValues.Add(LangcodeXml.FocusHeight, theObject.FocusHeight);
                theValues.Add(LangcodeXml.CurrentAmperage, theObject.CurrentAmperage);
                theValues.Add(LangcodeXml.PulseWidth, theObject.PulseWidth);
                theValues.Add(LangcodeXml.JumpSpeed, theObject.JumpSpeed);
                theValues.Add(LangcodeXml.JumpDelay, theObject.JumpDelay);
                theValues.Add(LangcodeXml.MarkSpeed, theObject.MarkSpeed);
                theValues.Add(LangcodeXml.MarkDelay, theObject.MarkDelay);
                theValues.Add(LangcodeXml.PolygonDelay, theObject.PolygonDelay);
                theValues.Add(LangcodeXml.LaserOffDelay, theObject.LaserOffDelay);
                theValues.Add(LangcodeXml.LaserOnDelay, theObject.LaserOnDelay);
                theValues.Add(LangcodeXml.Outwart, theObject.Outwart);
                theValues.Add(LangcodeXml.InnerDiam, theObject.InnerDiam);
                // FileName is added as it is and may be null; SetLaserValues reads it back as the
                // raw string.
                theValues.Add(LangcodeXml.FileName, theObject.FileName);
                theValues.Add(LangcodeXml.DiamFactor, theObject.DiamFactor);
                theValues.Add(LangcodeXml.NoOfTurns, theObject.NoOfTurns);
                theValues.Add(LangcodeXml.Wobble, theObject.Wobble);
                theValues.Add(LangcodeXml.WobbleAmp, theObject.WobbleAmp);
                theValues.Add(LangcodeXml.WobbleFreq, theObject.WobbleFreq);
                theValues.Add(LangcodeXml.AmplitudeDistance, theObject.AmplitudeDistance);
                theValues.Add(LangcodeXml.Delay, theObject.Delay);
                theValues.Add(LangcodeXml.Repeat, theObject.Repeat);
                // Enum values are cast to int here so that SetLaserValues can restore them with an
                // integer parse followed by a cast.
                theValues.Add(LangcodeXml.DrillType, (int)theObject.DrillType);
                theValues.Add(LangcodeXml.StartMoves, theObject.StartMoves);
                theValues.Add(LangcodeXml.StartMovesLen, theObject.StartMovesLen);
                theValues.Add(LangcodeXml.StartMoveType, (int)theObject.StartMoveType);
                theValues.Add(LangcodeXml.EndMoves, theObject.EndMoves);
                theValues.Add(LangcodeXml.EndMovesLen, theObject.EndMovesLen);
                theValues.Add(LangcodeXml.EndMoveType, (int)theObject.EndMoveType);
                theValues.Add(LangcodeXml.PolygonMoves, theObject.PolygonMoves);
                theValues.Add(LangcodeXml.PolygonStartMovesLen, theObject.PolygonStartMovesLen);
                theValues.Add(LangcodeXml.PolygonStartMoveType, (int)theObject.PolygonStartMoveType);
                theValues.Add(LangcodeXml.PolygonEndMovesLen, theObject.PolygonEndMovesLen);
                theValues.Add(LangcodeXml.PolygonEndMoveType, (int)theObject.PolygonEndMoveType);
                theValues.Add(LangcodeXml.PolygonMinAngleEnable, theObject.PolygonMinAngleEnable);
                theValues.Add(LangcodeXml.PolygonMinAngle, theObject.PolygonMinAngle);
                theValues.Add(LangcodeXml.HatchBeamCompensation, theObject.HatchBeamCompensation);
                theValues.Add(LangcodeXml.HatchOverlap, theObject.HatchOverlap);
                theValues.Add(LangcodeXml.HatchPulseOverlap, theObject.HatchPulseOverlap);
                theValues.Add(LangcodeXml.HatchStretchFactor, theObject.HatchStretchFactor);

                return true;
                }

            return retval;
            }


        /// <summary>
        /// Set pritalio tool parameters from dictionary.
        /// </summary>
        /// <param name="theObject">device settings.</param>
        /// <param name="theValues">dictionary of pritalio tool parameters.</param>
        /// <returns>true if success</returns>
        public bool SetPritalioValues(ToolTask theObject, Dictionary<string, string> theValues)
            {
            // False only for a null theObject; a missing mandatory key throws instead of returning
            // false.
            bool retval = false;
            string sValue;

            if (theObject != null)
                {
                // The first nine entries, WorkingMode through SpindleType, are read with the
                // indexer and are therefore mandatory: a missing key throws KeyNotFoundException.
                // A dictionary produced by GetLaserValues, for example, has no WorkingMode key, so
                // reading it under the Pritalio configuration throws here. When a later key is
                // missing, the properties assigned before it keep their new values.
                theObject.WorkingMode = (WorkingMode)ParseIntValue(theValues[LangcodeXml.WorkingMode]);
                theObject.FeedSpeed = ParseDoubleValue(theValues[LangcodeXml.FeedSpeed]);
                theObject.HeadDownTime = ParseDoubleValue(theValues[LangcodeXml.HeadDownTime]);
                // RotationSpeed is parsed as an integer, and it has to be assigned here, before
                // the RotationSpeedPrecise fallback further down copies it.
                theObject.RotationSpeed = ParseIntValue(theValues[LangcodeXml.RotationSpeed]);
                theObject.MaxLifeCycle = ParseDoubleValue(theValues[LangcodeXml.MaxLifeCycle]);

                theObject.MaxPenetrationDepth = ParseDoubleValue(theValues[LangcodeXml.MaxPenetrationDepth]);
                theObject.ZSpeed = ParseDoubleValue(theValues[LangcodeXml.ZSpeed]);
                theObject.ZPenetrationOffset = ParseDoubleValue(theValues[LangcodeXml.ZPenetrationOffset]);
                // SpindleType uses the same integer-to-enum cast as WorkingMode, with no check
                // that the number is a defined member.
                theObject.SpindleType = (SpindleType)ParseIntValue(theValues[LangcodeXml.SpindleType]);
                // From here on every key is optional, and a missing one leaves the property
                // unchanged.
                if (theValues.TryGetValue(LangcodeXml.MinTemperature, out sValue))
                    theObject.MinTemperature = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.MaxTemperature, out sValue))
                    theObject.MaxTemperature = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.DispenseTime, out sValue))
                    theObject.DispenseTime = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Pressure, out sValue))
                    theObject.Pressure = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.DispenceDistance, out sValue))
                    theObject.DispenceDistance = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.LaserPower, out sValue))
                    theObject.LaserPower = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.LaserGain, out sValue))
                    theObject.LaserGain = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.LaserEnergyOffset, out sValue))
                    theObject.LaserEnergyOffset = ParseDoubleValue(sValue);
                // These delays use the same LangcodeXml keys as the laser configuration and are
                // likewise parsed as integers.
                if (theValues.TryGetValue(LangcodeXml.LaserOnDelay, out sValue))
                    theObject.LaserOnDelay = ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.LaserOffDelay, out sValue))
                    theObject.LaserOffDelay = ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.Repetition, out sValue))
                    theObject.Repetition = ParseIntValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.RepetitionSpeed1, out sValue))
                    theObject.RepetitionSpeed1 = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.RepetitionSpeed2, out sValue))
                    theObject.RepetitionSpeed2 = ParseDoubleValue(sValue);
                if (theValues.TryGetValue(LangcodeXml.RepetitionSpeed3, out sValue))
                    theObject.RepetitionSpeed3 = ParseDoubleValue(sValue);

                // The fallback depends on RotationSpeed having been set above from this same
                // dictionary. For example, with RotationSpeed 12000 and no RotationSpeedPrecise
                // entry, both properties end up as 12000.
                if (theValues.TryGetValue(LangcodeXml.RotationSpeedPrecise, out sValue))
                    theObject.RotationSpeedPrecise = ParseIntValue(sValue);
                else
                    //if there is no value in old files, so take the value of the normal setting
                    theObject.RotationSpeedPrecise = theObject.RotationSpeed;
                // Same pattern for the Z axis: with ZSpeed read as 5.5 and no ZSpeedPrecise key,
                // ZSpeedPrecise becomes 5.5. Because ZSpeed is assigned earlier in this call, the
                // copied value comes from this dictionary and not from an earlier state of the
                // object.
                if (theValues.TryGetValue(LangcodeXml.ZSpeedPrecise, out sValue))
                    theObject.ZSpeedPrecise = ParseDoubleValue(sValue);
                else
                    //if there is no value in old files, so take the value of the normal setting
                    theObject.ZSpeedPrecise = theObject.ZSpeed;

                retval = true;
                }

            // True for any non-null theObject once every mandatory lookup has succeeded.
            return retval;
            }

        /// <summary>
        /// Get pritalio tool parameters.
        /// </summary>
        /// <param name="theObject">device settings.</param>
        /// <param name="theValues">dictionary to add pritalio tool parameters to.</param>
        /// <returns>true if succeeded</returns>
        public bool GetPritalioValues(ToolTask theObject, ref Dictionary<string, object> theValues)
            {
            bool retval = false;
            // Both RotationSpeedPrecise and ZSpeedPrecise are always written, so files saved here
            // never need the fallback in SetPritalioValues.
            if (theObject != null)
                {
                // WorkingMode and SpindleType are stored as integers for the same reason, and they
                // are read back through the same cast in SetPritalioValues.
                theValues.Add(LangcodeXml.WorkingMode, (int)theObject.WorkingMode);
                // Every key that SetPritalioValues reads is written here, optional ones included,
                // so a dictionary produced in this configuration satisfies all nine mandatory
                // lookups there. As with the laser getter, theValues must not already contain any
                // of these keys, or Add throws.
                theValues.Add(LangcodeXml.FeedSpeed, theObject.FeedSpeed);
                theValues.Add(LangcodeXml.HeadDownTime, theObject.HeadDownTime);
                theValues.Add(LangcodeXml.RotationSpeed, theObject.RotationSpeed);
                theValues.Add(LangcodeXml.RotationSpeedPrecise, theObject.RotationSpeedPrecise);
                theValues.Add(LangcodeXml.MaxLifeCycle, theObject.MaxLifeCycle);
                theValues.Add(LangcodeXml.MaxPenetrationDepth, theObject.MaxPenetrationDepth);
                theValues.Add(LangcodeXml.ZSpeed, theObject.ZSpeed);
                theValues.Add(LangcodeXml.ZSpeedPrecise, theObject.ZSpeedPrecise);
                theValues.Add(LangcodeXml.ZPenetrationOffset, theObject.ZPenetrationOffset);
                theValues.Add(LangcodeXml.SpindleType, (int)theObject.SpindleType);
                theValues.Add(LangcodeXml.MinTemperature, theObject.MinTemperature);
                theValues.Add(LangcodeXml.MaxTemperature, theObject.MaxTemperature);
                theValues.Add(LangcodeXml.DispenseTime, theObject.DispenseTime);
                theValues.Add(LangcodeXml.Pressure, theObject.Pressure);
                theValues.Add(LangcodeXml.DispenceDistance, theObject.DispenceDistance);
                theValues.Add(LangcodeXml.LaserPower, theObject.LaserPower);
                theValues.Add(LangcodeXml.LaserOnDelay, theObject.LaserOnDelay);
                theValues.Add(LangcodeXml.LaserOffDelay, theObject.LaserOffDelay);
                theValues.Add(LangcodeXml.Repetition, theObject.Repetition);
                theValues.Add(LangcodeXml.RepetitionSpeed1, theObject.RepetitionSpeed1);
                theValues.Add(LangcodeXml.RepetitionSpeed2, theObject.RepetitionSpeed2);
                theValues.Add(LangcodeXml.RepetitionSpeed3, theObject.RepetitionSpeed3);
                theValues.Add(LangcodeXml.LaserEnergyOffset, theObject.LaserEnergyOffset);
                theValues.Add(LangcodeXml.LaserGain, theObject.LaserGain);

                retval = true;
                }

            // False only when theObject was null, in which case nothing was added.
            return retval;
            }


        #endregion

        #region  implementation of the abstract XmlSerializeDriver methods

        /// <summary>
        /// Gets the name of the node that will be used in the xml file.
        /// </summary>
        /// <returns>the node name as string</returns>
        public override string GetNodeName()
            {
            // The LangcodeXml.ToolTask constant is the element name this driver answers for, and
            // the same value is used for both reading and writing.
            return LangcodeXml.ToolTask;
            }

        /// <summary>
        /// Create a instance of the node object that will be used in the xml file.
        /// </summary>
        /// <returns>an instance of ToolTask</returns>
        public override XmlSerializableObject CreateObjectInstance()
            {
            // Each call returns a new ToolTask. Any property that SetObjectValues and the helpers
            // do not assign keeps the default of this fresh instance.
            return new ToolTask();
            }

        /// <summary>
        /// Sets the object values thats been read from config file.
        /// </summary>
        /// <param name="theObject">A sublclass of XmlSerializableObject</param>
        /// <param name="theValues">the object values that have benn read from file</param>
        /// <returns>true if succeeded</returns>
        public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues)
            {
            bool retval = false;
            // A theObject of any other type becomes null here, and the method then returns false
            // without touching it.
            ToolTask target = theObject as ToolTask;
            // Model comes from the base driver. The method also returns false without reading
            // anything when Model is not a ToolXmlModel.
            ToolXmlModel toolXmlModel = Model as ToolXmlModel;
            if (target != null && toolXmlModel != null)
                {
                // Enabled is read with the indexer and so is mandatory. Name is optional and keeps
                // its current value when the key is absent.
                target.Enabled = ParseBoolValue(theValues[LangcodeXml.Enabled]);
                if (theValues.ContainsKey(LangcodeXml.Name))
                    target.Name = ParseStringValue(theValues[LangcodeXml.Name]);

                // The configuration is read on every call, so this method and GetObjectValues use
                // the same key set only while ConfigurationType stays the same between writing and
                // reading.
                if (GALDELIOToolLibrary.ConfigurationType == SystemConfigurationType.Pritalio)
                    retval = SetPritalioValues(target, theValues);
                else
                    retval = SetLaserValues(target, theValues);
                }

            return retval;


            }

        /// <summary>
        /// Gets the object values and store them in a dictionary that is used to generate the xml file.
        /// </summary>
        /// <param name="theObject">A sublclass of XmlSerializableObject</param>
        /// <param name="theValues">the dictionary that have to be extended with the object values</param>
        /// <returns>true if succeeded</returns>
        public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues)
            {
            bool retval = false;

            // The pattern match fails for null or for any object that is not a ToolTask; in that
            // case theValues is left untouched and false is returned.
            if ((theObject as ToolTask) is ToolTask target)
                {
                // Enabled and Name are added first, and the helper called below adds its keys to
                // the same dictionary. Add throws ArgumentException if the caller has already put
                // any of these keys in theValues.
                theValues.Add(LangcodeXml.Enabled, target.Enabled);
                theValues.Add(LangcodeXml.Name, target.Name);
                // The helper's result is returned. It is true for any non-null target, so success
                // here depends only on the type check above.
                if (GALDELIOToolLibrary.ConfigurationType == SystemConfigurationType.Pritalio)
                    retval = GetPritalioValues(target, ref theValues);
                else
                    retval = GetLaserValues(target, ref theValues);
                }

            return retval;
            }

        /// <summary>
        /// Install a child to the targeted xml object
        /// </summary>
        /// <param name="theObject">A sublclass of XmlSerializableObject</param>
        /// <param name="theChild">A sublclass of XmlSerializableObject</param>
        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
            {
            ToolTask toolTask = theObject as ToolTask;

            // A child given to an object of another type is ignored.
            if (toolTask == null)
                return;

            // The comparison is on the exact runtime type, so a subclass of ParameterSet or of
            // either key type would not match, and any other child type is dropped without effect.
            // theChild must not be null, since GetType is called on it.
            Type type = theChild.GetType();
            // The parameter set is stored as the same object. The tool class and material are
            // rebuilt as new ToolClass and Material instances from their XML keys, mirroring the
            // GetXMLKey calls in ObtainChildren.
            if (type == typeof(ParameterSet))
                toolTask.CurrentParameterSet = theChild as ParameterSet;
            else if (type == typeof(ToolClassXMLKey))
                toolTask.ToolClass = new ToolClass(theChild as ToolClassXMLKey);
            else if (type == typeof(MaterialXMLKey))
                toolTask.Material = new Material(theChild as MaterialXMLKey);
            }

        /// <summary>
        /// Obtain a list of child of the targeted object that have to be stored in the xml file
        /// </summary>
        /// <param name="theObject">A sublclass of XmlSerializableObject</param>
        /// <returns>true if succeeded</returns>
        public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
            {
            // A new list is built on each call. It stays empty when theObject is not a ToolTask.
            List<XmlSerializableObject> list = new List<XmlSerializableObject>();
            if ((theObject as ToolTask) is ToolTask target)
                {
                // Null members are skipped, so a ToolTask with only a material yields a
                // one-element list, and InstallChild will later set only Material from it.
                if (target.CurrentParameterSet != null)
                    list.Add(target.CurrentParameterSet);
                // Only the XML key of the tool class is written, not the ToolClass itself;
                // InstallChild turns that key back into a ToolClass on load.
                if (target.ToolClass != null)
                    list.Add(target.ToolClass.GetXMLKey());
                // The material follows the same key-only pattern as the tool class.
                if (target.Material != null)
                    list.Add(target.Material.GetXMLKey());
                }
            // The order is parameter set, tool class, then material, depending on which of them
            // are present.
            return list;
            }
        #endregion
        }
    }
