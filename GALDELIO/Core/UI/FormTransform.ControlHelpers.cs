/*
 * Wraps single member reads, writes and calls on points, controls, up-down boxes, enumerators and
 * localization interfaces as static methods of the form. Each helper does one step and adds no
 * checks of its own. The enumerator helpers must follow the usual IEnumerator order:
 * GetControlEnumerator, then MoveNext, then GetCurrent only after MoveNext returned true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;


using GALDELIO.Core.Client;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using Point2D = GALDELIO.Core.Utility.Point2D;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// form class for Transform Layout
	/// </summary>
	public partial class FormTransform : OperationView
	{
		internal static void SetPointY(Point2D point, double y)
		{
			point.Y = y;
		}

		internal static double GetPointX(Point2D point)
		{
			return point.X;
		}

		internal static double GetPointY(Point2D point)
		{
			return point.Y;
		}

		/// <summary>
		/// Only marks the control for repainting; the actual paint happens later when the message
		/// loop processes it.
		/// </summary>
		internal static void InvalidateControl(Control control)
		{
			control.Invalidate();
		}

		internal static bool IsReadOnly(UpDownBase upDown)
		{
			return upDown.ReadOnly;
		}

		/// <summary>
		/// The handler must not be null; Invoke on a null delegate throws NullReferenceException.
		/// </summary>
		internal static void InvokeHandler(EventHandler handler, object sender, EventArgs args)
		{
			handler.Invoke(sender, args);
		}

		internal static Control.ControlCollection GetControls(Control control)
		{
			return control.Controls;
		}

		/// <summary>
		/// The returned enumerator starts before the first element, so MoveNext must run before
		/// GetCurrent is read.
		/// </summary>
		internal static IEnumerator GetControlEnumerator(ArrangedElementCollection collection)
		{
			return collection.GetEnumerator();
		}

		internal static object GetCurrent(IEnumerator enumerator)
		{
			return enumerator.Current;
		}

		internal static bool LocalizeObject(ILocalizable localizable, object target)
		{
			return localizable.LocalizeObject(target);
		}

		internal static int GetControlCount(ArrangedElementCollection collection)
		{
			return collection.Count;
		}

		internal static bool MoveNext(IEnumerator enumerator)
		{
			return enumerator.MoveNext();
		}

		internal static bool LocalizeForm(ILocalizableForm form)
		{
			return form.LocalizeObject();
		}

		internal static void UpdateNumericUpDown(CProNumericUpDown numericUpDown)
		{
			numericUpDown.Update();
		}
	}
}
