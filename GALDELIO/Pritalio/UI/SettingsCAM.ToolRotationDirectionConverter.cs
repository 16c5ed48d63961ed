/*
 * Holds the CAM toolpath settings edited in a property grid and moves them to and from a
 * PreferencesController. The constructor sets defaults. ReadSettings replaces only the values the
 * preferences actually contain, and WriteSettings stores all eight. Ramp and overlap distances are
 * clamped to 0–100 by isValid, while the other numeric settings take any value. Tool rotation is
 * held as a translated display string; the nested converter maps it to GeomArcDirection for
 * storage as an integer and maps the stored integer back on reading.
 */
#region Using directwrite

using System;
using System.ComponentModel;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Pritalio.Machines;

#endregion Using directwrite
namespace GALDELIO.Pritalio.UI
{
   internal partial class SettingsCAM : SettingsObjectBase
   {
      #region Fields
      /// <summary>
      /// Kept within 0..100 whenever assigned through RampDistance; the constructor writes the
      /// field directly.
      /// </summary>
      private double m_RampDistance;
      private double m_OverlapDistance;
      private double m_SafetyDistance;
      /// <summary>
      /// Holds one of the converter's translated strings rather than the enum, so the grid can show
      /// it as a dropdown entry.
      /// </summary>
      private string m_ToolRotation;
      #endregion Fields
      //*********************************************************************

      #region Properties
      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_RAMP_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_RAMP_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.TASK_TOOLDIAMETERPERCENT)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      [Precision(0)]
      public double RampDistance
      {
         get { return m_RampDistance; }
         // Clamps through isValid, e.g. 150 is stored as 100 and -5 as 0.
         set { m_RampDistance = isValid(value); }
      }

      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_OVERLAP_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_OVERLAP_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.TASK_TOOLDIAMETERPERCENT)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      [Precision(0)]
      public double OverlapDistance
      {
         get { return m_OverlapDistance; }
         // Same clamping as RampDistance, so overlap also stays within 0..100.
         set { m_OverlapDistance = isValid(value); }
      }

      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_SAFETY_DISTANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_SAFETY_DISTANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.GEOM_LENGTH)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      public double SafetyDistance
      {
         get { return m_SafetyDistance; }
         // Unlike ramp and overlap, no clamping is applied, so negative values are stored as
         // given.
         set { m_SafetyDistance = value; }
      }

      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_TOOL_ROTATION_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_TOOL_ROTATION_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [TypeConverter(typeof(ToolRotationDirectionConverter))]
      public String ToolRotation
      {
         get { return m_ToolRotation; }
         // Any string is accepted; one outside the converter's table is saved as Clockwise by
         // GetEnumValue in WriteSettings.
         set { m_ToolRotation = value; }
      }

      private double myMaxZLevel_Pocketing;
      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_MAX_ZLEVEL_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_MAX_ZLEVEL_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.GEOM_LENGTH)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      public double MaxZLevel_Pocketing
      {
         get { return myMaxZLevel_Pocketing; }
         set { myMaxZLevel_Pocketing = value; }
      }

      private double myMaxZLevel_25Milling;
      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_MAX_ZLEVEL_25MILLING_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_MAX_ZLEVEL_25MILLING_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.GEOM_LENGTH)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      public double MaxZLevel_25Milling
      {
         get { return myMaxZLevel_25Milling; }
         set { myMaxZLevel_25Milling = value; }
      }

      private bool myUseStartDrill;
      [LocalizedCategory("PR_PCB_GENERATOR_CAT", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_USE_START_DRILL_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_USE_START_DRILL_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [TypeConverter(typeof(LocalizedBooleanConverter))]
      public bool UseStartDrill
      {
         get { return myUseStartDrill; }
         set { myUseStartDrill = value; }
      }

      private double myTolerance;
      [LocalizedCategory("CAT_2_5D_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDisplayName("PR_TOLERANCE_NAME", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [LocalizedDescription("PR_TOLERANCE_DESCR", "GALDELIO.Pritalio.UI.SettingsCAM")]
      [MeasureType(MeasureType.GEOM_LENGTH)]
      [TypeConverter(typeof(DoubleTypeConverter))]
      [Precision(6)]
      public double Tolerance
      {
         get { return myTolerance; }
         set { myTolerance = value; }
      }
      #endregion Properties
      //********************************************************************

      #region Public methods
      public SettingsCAM( SettingsPanelController theTreePanelControll )
      : base( theTreePanelControll )
      {
         // Fields are assigned directly here, bypassing isValid; 100 is the upper bound it would
         // allow.
         m_RampDistance = 100;
         m_OverlapDistance = 100;
         m_SafetyDistance = 1.0;
         // Touching the nested converter runs its static constructor first, so myValues is filled
         // before GetStringValue indexes it.
         m_ToolRotation = ToolRotationDirectionConverter.GetStringValue( GeomArcDirection.Clockwise );
         MaxZLevel_Pocketing = 1.8;
         MaxZLevel_25Milling = 8.0;
         UseStartDrill = true;
         Tolerance = 0.002;
      }

      public override void ReadSettings( PreferencesController thePreferencesController )
      {
         // With a null controller every setting keeps its current value.
         if( thePreferencesController != null )
         {
            // Each value is read only if present, so keys missing from the preferences leave the
            // constructor defaults in place.
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.RampDistance ) )
            {
               // Assigning through the property reapplies isValid, so a stored 250 is read back as
               // 100.
               RampDistance = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.RampDistance );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.OverlapDistance ) )
            {
               OverlapDistance = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.OverlapDistance );
            }
            // Read and write both use the C.PreferenceTitles.SafteyDistance key; changing it in
            // one place only would stop the value from round-tripping.
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.SafteyDistance ) )
            {
               SafetyDistance = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.SafteyDistance );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.ToolRotation ) )
            {
               // The stored integer is cast to GeomArcDirection and turned into the current
               // translated string; an integer matching neither direction yields the Clockwise
               // string.
               ToolRotation = ToolRotationDirectionConverter.GetStringValue( (GeomArcDirection)thePreferencesController.GetIntegerValue( null, (Int32)C.PreferenceTitles.ToolRotation ) );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.MaxZLevel_Pocketing ) )
            {
               MaxZLevel_Pocketing = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.MaxZLevel_Pocketing );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.MaxZLevel_25Milling ) )
            {
               MaxZLevel_25Milling = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.MaxZLevel_25Milling );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.UseStartDrill ) )
            {
               UseStartDrill = thePreferencesController.GetBoolValue( null, (Int32)C.PreferenceTitles.UseStartDrill );
            }
            if( thePreferencesController.IsValueFound( null, (Int32)C.PreferenceTitles.Tolerance ) )
            {
               Tolerance = thePreferencesController.GetDoubleValue( null, (Int32)C.PreferenceTitles.Tolerance );
            }
         }
      }

      public override void WriteSettings( PreferencesController thePreferencesController )
      {
         if( thePreferencesController != null )
         {
            // All settings are written unconditionally, so a later ReadSettings finds every key.
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.RampDistance, RampDistance );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.OverlapDistance, OverlapDistance );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.SafteyDistance, SafetyDistance );
            // The display string is converted back to the enum and saved as an integer, so the
            // stored value does not depend on the translated text.
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.ToolRotation, (int)ToolRotationDirectionConverter.GetEnumValue( ToolRotation ) );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.MaxZLevel_Pocketing, MaxZLevel_Pocketing );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.MaxZLevel_25Milling, MaxZLevel_25Milling );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.UseStartDrill, UseStartDrill );
            thePreferencesController.SetValue( null, (Int32)C.PreferenceTitles.Tolerance, Tolerance );
         }
      }
      #endregion Public methods

      //********************************************************************
      #region Private methods
      double isValid( double theValue )
      {
         // Clamps to the range 0..100, e.g. 100.5 gives 100.0 and -0.1 gives 0.0; NaN fails both
         // comparisons and is returned unchanged.
         double retVal = theValue;

         if( theValue > 100.0 )
         {
            retVal = 100.0;
         }
         else if( theValue < 0.0 )
         {
            retVal = 0.0;
         }
         return retVal;
      }
      #endregion Private methods

      /// <summary>
      /// Supplies the tool-rotation dropdown: a string converter whose standard values are the two
      /// translated direction names, plus static helpers that map between those names and
      /// GeomArcDirection.
      /// </summary>
      internal class ToolRotationDirectionConverter : StringConverter
      {
         /// <summary>
         /// Shared by every instance and filled once by the static constructor; index 0 is
         /// clockwise and index 1 counter-clockwise, an order both mapping helpers rely on.
         /// </summary>
         static string[] myValues;

         /// <summary>
         /// Returning true makes the grid ask GetStandardValues and offer a dropdown.
         /// </summary>
         public override Boolean GetStandardValuesSupported( ITypeDescriptorContext theContext )
         {
            return true;
         }

         public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext theContext )
         {
            // Each call wraps the same static array, so the list always matches what GetEnumValue
            // compares against.
            return new StandardValuesCollection( myValues );
         }

         public override Boolean GetStandardValuesExclusive( ITypeDescriptorContext theContext )
         {
            // Exclusive values limit grid input to the two listed strings, with no free text.
            return true;
         }

         static ToolRotationDirectionConverter()
         {
            // Strings are translated once, when the type is first used, and are not refreshed
            // afterwards.
            myValues = new String[]
            {
                  TranslationController.tr( "IT_CLOCKWISE" ),
                  TranslationController.tr( "IT_COUNTER_CLOCKWISE" )
            };
         }

         public static GeomArcDirection GetEnumValue( String theValue )
         {
            // String equality compares content; a null or unknown string falls through to the
            // Clockwise default.
            if( theValue == myValues[0] )
            {
               return GeomArcDirection.Clockwise;
            }
            else if( theValue == myValues[1] )
            {
               return GeomArcDirection.CounterClockwise;
            }

            // Unmatched input defaults to Clockwise, the same default the constructor uses.
            return GeomArcDirection.Clockwise;
         }


         /// <summary>
         /// Inverse of GetEnumValue for the two known directions.
         /// </summary>
         public static String GetStringValue( GeomArcDirection theValue )
         {
            if( theValue == GeomArcDirection.Clockwise )
            {
               return myValues[0];
            }
            else if( theValue == GeomArcDirection.CounterClockwise )
            {
               return myValues[1];
            }

            // Any other enum value, such as an out-of-range integer cast in ReadSettings, is shown
            // as clockwise.
            return myValues[0];
         }
      }
   }
}
