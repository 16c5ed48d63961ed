using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Numeric input of the kit: the value and its range are doubles; the value is kept within the range. The value
    /// and its range are in document units (millimetres, degrees, seconds; in the field's own units where it converts
    /// them), shown and typed in the user's units (its own where they are fixed), as UserValue holds it.</summary>
    public class CProNumericUpDown : NumericUpDown
    {
        public StyleTheme VisualTheme { get; set; }
        public StyleTheme StyleTheme { get { return VisualTheme; } set { VisualTheme = value; } }
        public MeasureType MeasureType { get; set; }
        public MeasureType RealUnitType { get { return MeasureType; } set { MeasureType = value; } }
        public ValueRangeType ValueRangeType { get; set; }
        public ValueRangeType ValueType { get { return ValueRangeType; } set { ValueRangeType = value; } }
        public string UserUnit { get; set; }
        public UnitSystemInfo UserUnits { get; set; } = GALDELIO.Core.Utility.UnitSystem.UserUnits;
        public UnitSystemInfo UnitSystem { get { return UserUnits; } set { UserUnits = value; } }
        public string SuffixNotation { get; set; }
        public bool FixedUnitSystem { get; set; }
        public bool ConvertUnits { get; set; }
        public List<double> StepValues { get; set; }
        public double DefaultValue { get; set; }
        public double MinValue { get { return Minimum; } set { Minimum = value; } }
        public double MaxValue { get { return Maximum; } set { Maximum = value; } }
        public double UserValue { get { return inUnits(Value, true); } set { Value = inUnits(value, false); } }

        public new double Value
        {
            get { return (double)base.Value; }
            set { base.Value = Math.Max(base.Minimum, Math.Min(base.Maximum, (decimal)value)); }
        }

        public new double Minimum { get { return (double)base.Minimum; } set { base.Minimum = toBound(value); } }
        public new double Maximum { get { return (double)base.Maximum; } set { base.Maximum = toBound(value); } }

        /// <summary>A bound beyond the decimal range (a designer's infinity for an open bound) is the decimal's limit.</summary>
        private static decimal toBound(double theValue)
        {
            return theValue <= (double)decimal.MinValue ? decimal.MinValue : theValue >= (double)decimal.MaxValue ? decimal.MaxValue : (decimal)theValue;
        }
        public new double Increment { get { return (double)base.Increment; } set { base.Increment = (decimal)value; } }

        /// <summary>The units the field is shown in: its own where they are fixed, else the user's.</summary>
        private UnitSystemInfo shownUnits()
        {
            return FixedUnitSystem ? UserUnits : GALDELIO.Core.Utility.UnitSystem.UserUnits;
        }

        /// <summary>A value of the field in the shown units (isShown), or a shown one back in the field's units.</summary>
        private double inUnits(double theValue, bool isShown)
        {
            UnitSystemInfo aValueUnits = ConvertUnits ? UserUnits : GALDELIO.Core.Utility.UnitSystem.DocumentUnits;
            return isShown ? GALDELIO.Core.Utility.UnitSystem.ConvertBetween(theValue, MeasureType, aValueUnits, shownUnits())
                : GALDELIO.Core.Utility.UnitSystem.ConvertBetween(theValue, MeasureType, shownUnits(), aValueUnits);
        }

        /// <summary>The shown text is rewritten in the shown units, with the decimals of the field's kind (its range and
        /// measure, in those units) where the designer gave one; where it was already the value's, no text change clears
        /// ChangingText (under Mono), which would swallow the user's next typed key as the control's own change.</summary>
        protected override void UpdateEditText()
        {
            if (UserEdit) { ValidateEditText(); return; }
            int aPrecision = NumberProvider.GetDefaultPrecision(ValueRangeType, MeasureType, shownUnits());
            if ((MeasureType != MeasureType.None || ValueRangeType != ValueRangeType.UserDefined) && DecimalPlaces != aPrecision) DecimalPlaces = aPrecision;
            ChangingText = true;
            Text = UserValue.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
            ChangingText = false;
        }

        /// <summary>The typed text is taken in the shown units (text that is no number keeps the value).</summary>
        protected override void ValidateEditText()
        {
            double aTyped;
            UserEdit = false;
            if (double.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out aTyped)) UserValue = aTyped;
            UpdateEditText();
        }

        public override void UpButton() { if (UserEdit) ValidateEditText(); base.UpButton(); }
        public override void DownButton() { if (UserEdit) ValidateEditText(); base.DownButton(); }

        /// <summary>Shown again, the field shows its value in the units then in force.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) UpdateEditText();
        }

        public double getValue() { return Value; }
        public void SetToMinimum() { Value = Minimum; }
        public void SelectAll() { Select(0, Text.Length); }
        public void UpdateUnits() { UpdateEditText(); }
        public void SetContext(object theContext) { Tag = theContext; }
        public void InvokeIfRequired(Action theAction) { ThreadSafeAccess.InvokeIfRequired(this, theAction); }

        public void FocusByKey(Action theDone)
        {
            Focus();
            SelectAll();
            theDone();
        }

        public void SetRangeForUnit(LengthUnits theUnit, double theMin, double theMax, double theIncrement, bool isCurrent)
        {
            if (!isCurrent) return;
            Minimum = theMin;
            Maximum = theMax;
            Increment = theIncrement;
        }

        public static void SetValue(CProNumericUpDown theControl, double theValue)
        {
            ThreadSafeAccess.InvokeIfRequired(theControl, () => theControl.Value = theValue);
        }

        public static void SetUserUnit(CProNumericUpDown theControl, string theUnit) { theControl.UserUnit = theUnit; }

        public StyleTheme StyleTab { get { return VisualTheme; } set { VisualTheme = value; } }
        public UnitSystemInfo UnitInfo { get { return UserUnits; } set { UserUnits = value; } }
        public UnitSystemInfo UnitSystemInfo { get { return UserUnits; } set { UserUnits = value; } }
        public ValueRangeType ValueRange { get { return ValueRangeType; } set { ValueRangeType = value; } }
        public ValueRangeType UsedRange { get { return ValueRangeType; } set { ValueRangeType = value; } }
        public double RealValue { get { return Value; } set { Value = value; } }
        public event EventHandler ValueModified { add { ValueChanged += value; } remove { ValueChanged -= value; } }
        public void SaveUnit() { UpdateEditText(); }
        public double DoubleValue { get { return Value; } set { Value = value; } }
    }
}
