using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	/// This custom type editor is used to display and manage the radio buttons for selecting 
	/// inner or outer shape property lists inside the property grid.
	/// </summary>
	public class SelectButtonEditor : UITypeEditor
	{
		#region Public Methods
		/// <summary>
		/// Checks if the custom type editor can paint its representation itself.
		/// </summary>
		/// <param name="context">Provides context information for the type converter.</param>
		/// <returns>True if the type editor can paint a custom value representation.</returns>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// This method is called to paint the visual representation of the radio button inside the property grid.
		/// </summary>
		/// <param name="e">Provides data for a paint event.</param>
		public override void PaintValue(PaintValueEventArgs e)
		{
			ITypeDescriptorContext context = null;
			PropertyBooleanBase shapes = null;
			Type t = null;
			FieldInfo fi = null;
			object grid = null;
			RadioButton button = null;
			
			if ((context = e.Context) != null && context.Instance != null &&
				typeof(PropertyBooleanBase).IsInstanceOfType(context.Instance))
			{			
				// Get property grid containing this radio button to retrieve an index
				// of the current selected property item.
				shapes = context.Instance as PropertyBooleanBase;
				t = shapes.GetType();
				while(t != null && t.Name != "PropertyBooleanBase") t = t.BaseType;
				// The field is private to PropertyBooleanBase, so the loop above walks up from the
				// runtime type (possibly a subclass) to the declaring class before looking it up.
				fi = t.GetField("myGrid", BindingFlags.Instance | BindingFlags.NonPublic);
				grid = fi.GetValue(shapes);
				
				// Get select button control containing in the property boolean object.
				if(context.PropertyDescriptor.Name == "OuterShapes") fi = t.GetField("myOuterButton", BindingFlags.Instance | BindingFlags.NonPublic);
				else fi = t.GetField("myInnerButton", BindingFlags.Instance | BindingFlags.NonPublic);
				button = fi.GetValue(shapes) as RadioButton;

				// Update position and size of the container control
				if(shapes != null && grid != null && button != null && button.Parent != null)
				{
					// Reflection failures here only leave the button where it was. The paint below
					// still runs.
					try
					{
						Type gridType = grid.GetType();
						// "gridView" is the grid's internal row view control. The select buttons
						// are children of it (see installEventHandlers), so their bounds are in
						// its coordinates.
						FieldInfo gridView = gridType.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
						
						if(gridView != null)
						{
							object gridEntries = gridView.GetValue(grid);
							Type gridEntriesType = gridEntries.GetType();
							
							// invoke the methods "GetLabelWidth", "GetSplitterWidth", "GetGridEntryHeight", "GetRowFromGridEntry"
							int labelWidth = (int)gridEntriesType.InvokeMember("GetLabelWidth", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridEntries, new object[] { });
							int splitterWidth = (int)gridEntriesType.InvokeMember("GetSplitterWidth", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridEntries, new object[] { });
							int valueWidth = (int)gridEntriesType.InvokeMember("GetValueWidth", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridEntries, new object[] { });
							
							int gridEntryHeight = (int)gridEntriesType.InvokeMember("GetGridEntryHeight", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.Public, null, gridEntries, new object[] { });
						
							object[] param = new object[] { context }; 
							// The index is the visible row of this property, or -1 when the row is
							// scrolled out or collapsed. In that case the button is hidden rather
							// than left at a stale position.
							int index = (int)gridEntriesType.InvokeMember("GetRowFromGridEntry", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, gridEntries, param);
							
							if(index > -1)
							{
								// Adjust select button size and position
								button.SetBounds(labelWidth + splitterWidth , index * (gridEntryHeight + 1) + 2, valueWidth - 1, gridEntryHeight + 1);
								button.Visible = true;
							}
							else
							{
								button.Visible = false;
							}
						}
					}
					catch(Exception)
					{
						// ignore the exception if something unexpected happened
					}
			
				}
				
				// After setting the size and position correctly, we resize and finally draw the button
				if(true)
				{
					Rectangle rect = e.Bounds;

					// The glyph is drawn into the small value-paint box to the left of the button.
					ControlPaint.DrawRadioButton(e.Graphics, rect, ButtonState.Normal);

					using (Pen penBrush = new Pen(Color.FromArgb(192, 255, 192)))
					{
						using (Pen penBrush2 = new Pen(Color.FromArgb(0, 192, 0)))
						{
							using (Pen penBrush3 = new Pen(Color.FromArgb(0, 128, 0)))
							{
								using (Pen penBrush4 = new Pen(Color.FromArgb(0, 64, 0)))
								{
									using (Pen penBrush5 = new Pen(Color.FromArgb(0, 0, 0)))
									{
										System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
										e.Graphics.TranslateTransform(rect.X, rect.Y);
										e.Graphics.DrawLine(penBrush, 15, 2, 10, 7);
										e.Graphics.DrawLine(penBrush2, 16, 2, 10, 8);
										e.Graphics.DrawLine(penBrush3, 16, 3, 10, 9);
										e.Graphics.DrawLine(penBrush4, 16, 4, 10, 10);
										e.Graphics.DrawLine(penBrush5, 16, 5, 10, 11);

										e.Graphics.DrawLine(penBrush, 6, 5, 5, 6);
										e.Graphics.DrawLine(penBrush3, 7, 5, 9, 7);
										e.Graphics.DrawLine(penBrush2, 7, 6, 9, 8);
										e.Graphics.DrawLine(penBrush2, 6, 6, 9, 9);
										e.Graphics.DrawLine(penBrush3, 6, 7, 9, 10);
										e.Graphics.DrawLine(penBrush4, 5, 7, 9, 11);
										e.Graphics.DrawLine(penBrush5, 4, 7, 8, 11);
										e.Graphics.Restore(state);
									}
								}
							}
						}
                    }
                }
			}
		}

		/// <summary>
		/// Gets the editor style used by this editor.
		/// </summary>
		/// <param name="context">Provides context information for the type converter.</param>
		/// <returns>The editor style.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// No drop-down or modal editor is offered. The select button placed over the row
			// handles the interaction.
			return UITypeEditorEditStyle.None;
		}
		#endregion
	}
	
	/// <summary>
	/// This is the object list type converter for converting a property. It changes how the property is
	/// displayed in the property grid to support interactions with other dialogs.
	/// </summary>
	public class ObjectListTypeConverter : ArrayConverter
	{
		#region Public Methods

		/// <summary>
		/// Determines if the properties are supported.
		/// </summary>
		/// <param name="context">Provides context information for the type converter.</param>
		/// <returns></returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Only int[] properties are expanded into one child row per shape ID. Everything else
			// keeps the array converter's default behaviour.
			if(context != null && context.PropertyDescriptor != null &&
				context.PropertyDescriptor.PropertyType == typeof(int[]))
			{
				return true;
			}
			else
			{
				return base.GetPropertiesSupported(context);
			}
		}

		/// <summary>
		/// Gets properties collection for the defined object.
		/// </summary>
		/// <param name="context">Provides context information for the type converter.</param>
		/// <param name="value">The property value to convert.</param>
		/// <param name="attributes">Array of attributes to use as a filter. This can be null.</param>
		/// <returns></returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptor[] values = null;
			PropertyDescriptorCollection propertyDescriptorCollection  = null;
			IList<int> list = null;
			PropertyBooleanBase booleanBase = null;
			OccDocument document = null;
			int[] ids = null;
			
			if(value != null && value.GetType() == typeof(int[]))
			{
				ids = value as int[];
				if(ids != null)
				{
					// The descriptors read from this copy, so the child rows show the IDs as they
					// were when the properties were built. They do not follow later changes to the
					// shape lists.
					list = new List<int>(ids);
					
					// Get total count of integer array.
					int length = list.Count;
					
					// Get document object from the property base.
					document = null;
					if(context != null && context.Instance != null && typeof(PropertyBooleanBase).IsInstanceOfType(context.Instance))
					{
						booleanBase = context.Instance as PropertyBooleanBase;
						if(booleanBase != null)
						{
							// The document stays null when the instance is not a
							// PropertyBooleanBase. The descriptors accept that.
							document = booleanBase.Document;
						}
					}

					values = new PropertyDescriptor[length];
					
					// Loop over integer array to create value descriptor.
					for(int i = 0; i < length; i++)
					{
						// Each child row is named "[i]" and reads element i of the copied list.
						values[i] = new ObjectValueDescriptor(document, list, i);
					}

					propertyDescriptorCollection = new PropertyDescriptorCollection(values, true);
				
					return propertyDescriptorCollection;
				}
			}
			
			propertyDescriptorCollection = base.GetProperties(context, value, attributes);
		
			return propertyDescriptorCollection;
		}
		#endregion
	}
	
	/// <summary>
	/// This class sets a custom converter for displaying property values as strings inside the property grid. 
	/// </summary>
	public class ObjectIDTypeConverter : TypeConverter
	{
		#region Public Methods

		/// <summary>
		/// Checks if the type converter can convert to the specific type.
		/// </summary>
		/// <param name="context">Provides context information for the type converter.</param>
		/// <param name="destinationType">The destination type to convert the value to.</param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(string))
			{
				return true;
			}
			else
			{
				return base.CanConvertTo(context, destinationType);
			}
		}
		
		#endregion
	}
	
	/// <summary>
	/// This class creates a custom property descriptor for each object to customize the the grid entry set in the property grid.
	/// Each grid entry contains an object value.
	/// </summary>
	public class ObjectValueDescriptor : PropertyDescriptor
	{
		#region Private Members

		private OccDocument myDocument = null;
		private IList<int> myValues = null;
		private int myIndex = 0;
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="doc">The current OCC document object.</param>
		/// <param name="values">The list of object values.</param>
		/// <param name="index">The index of the defined object.</param>
		public ObjectValueDescriptor(OccDocument doc, IList<int> values, int index) : base(String.Format("[{0}]", index), null)
		{
			myDocument = doc;
			myValues = values;
			myIndex = index;
		}

		/// <summary>
		/// Gets the current document object.
		/// </summary>
		public OccDocument Document
		{
			get
			{
				return myDocument;
			}
		}
		
		/// <summary>
		/// Gets the component type.
		/// </summary>
		public override Type ComponentType
		{
			get
			{
				return typeof(int[]);
			}
		}
		
		/// <summary>
		/// Gets the custom type converter.
		/// </summary>
		public override TypeConverter Converter
		{
			get
			{
				return new ObjectIDTypeConverter();
			}
		}
		
		/// <summary>
		/// Gets the text describing the property.
		/// </summary>
		public override string Description
		{
			get
			{
				return String.Format("Object [{0}]", myIndex);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this property is read-only.
		/// </summary>
		public override bool IsReadOnly 
	 	{
			get
			{
				// Shape IDs can only be changed through AddShapes and RemoveShape, never by typing
				// in the grid.
				return true;
			}
		}

		/// <summary>
		/// Gets the type of the value.
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				return typeof(int);
			}
		}

		/// <summary>
		/// Gets the value to be displayed in the property grid.
		/// </summary>
		/// <param name="component">The item to get the property value from.</param>
		/// <returns></returns>
		public override object GetValue(object component)
		{
			// The index is always within range because the descriptors are built from the same
			// list's count.
			return myValues[myIndex];
		}
		
		/// <summary>
		/// Sets the value in the property grid.
		/// </summary>
		/// <param name="component">The item to test for reset capability. </param>
		/// <param name="value">The value to set.</param>
		public override void SetValue(object component, object value)
		{
			// Ignore edit function.
		}

		/// <summary>
		/// Indicates whether reset will change the value of the component.
		/// </summary>
		/// <param name="component">The item to test for reset capability. </param>
		/// <returns></returns>
		public override bool CanResetValue(object component)
		{
			return true;
		}

		/// <summary>
		/// Resets the value for this property of the item.
		/// </summary>
		/// <param name="component">The item to test for reset capability.</param>
		public override void ResetValue(object component)
		{
			// Reset value function ignored.
		}

		/// <summary>
		/// Indicates whether the item should be persisted.
		/// </summary>
		/// <param name="component">The item to test for reset capability.</param>
		/// <returns></returns>
		public override bool ShouldSerializeValue(object component)
		{
			return true;
		}

		#endregion
	}

	/// <summary>
	/// This class implements the basic user interface for selection and deselection functionality. It includes
	/// both and inner tables and a outer table, from each property are gathered. It includes a apply property to
	/// commit modification.
	/// </summary>
	[TypeConverter(typeof(RuntimePropertyConverter))]
	public class PropertyBooleanBase
	{
		#region Public Members

		/// <summary>
		/// This method is called when the apply button has been pressed.
		/// </summary>
		public EventHandler Apply = null;

		/// <summary>
		/// This method is called when the property has been modified.
		/// </summary>
		public EventHandler Modified = null;
		
		/// <summary>
		/// This event is raised when the modified check box has been checked.
		/// </summary>
		public EventHandler CheckedChanged = null;

		/// <summary>
		/// This method gets fired when a right mouse button is clicked onto the client area. This triggers 
		/// the business logic part of the plug-in to raise a context menu depending on the view from where the event fired.
		/// </summary>
		public EventHandler<GALDELIO.Core.IContracts.EventArgs.PopupEventArgs> PopupRequested = null;
		#endregion

		#region Private Members

		/// <summary>
		/// The document object.
		/// </summary>
		protected OccDocument myDocument = null;

		/// <summary>
		/// This list manages all selected shapes of the outer contour.
		/// </summary>
		protected IList<int> myOuterShapes = null;

		/// <summary>
		/// This list manages all selected shapes of the inner contour.
		/// </summary>
		protected IList<int> myInnerShapes = null;

		/// <summary>
		/// Indicates wheter the check state of both radio buttons has been changed,
		/// true for outer buttone otherwise false for inner buttone.
		/// </summary>
		private bool isOuterButtonCheck = false;

		/// <summary>
		/// This flag enables the apply procedure always from the grid view.
		/// </summary>
		private bool myApply = false;

		/// <summary>
		/// The button widget for outer selection. It will be added to grid control when visible.
		/// </summary>
		private RadioButton myOuterButton = null;

		/// <summary>
		/// The button widget for inner selection. It will be added to grid control when visible.
		/// </summary>
		private RadioButton myInnerButton = null;

		/// <summary>
		/// The button widget for commit changes. It will be added to grid control when visible.
		/// </summary>
		private Button myApplyButton = null;
		
		/// <summary>
		/// The property grid view widged.
		/// </summary>
		private PropertyGrid myGrid = null;
		
		/// <summary>
		/// The event handler used in invalidated method.
		/// </summary>
		private InvalidateEventHandler myGridHandler = null;
		
		/// <summary>
		/// The mouse event handler used in mouse click method.
		/// </summary>
		private MouseEventHandler myMouseClickHandler = null;
		#endregion

		#region Public Methods

		/// <summary>
		/// Default constructor that creates a new instance.
		/// </summary>
		/// <param name="doc">Property documnet object (OCC Document)</param>
		public PropertyBooleanBase(OccDocument doc)
		{
			myDocument = doc;
			myGrid = null;
			myGridHandler = onGridInvalidated;
			myMouseClickHandler = onMouseClick;
			myOuterShapes = (IList<int>)new List<int>();
			myInnerShapes = (IList<int>)new List<int>();

			myOuterButton = new RadioButton();
			myOuterButton.Appearance = Appearance.Button;
			myOuterButton.Checked = true;
			myOuterButton.Visible = false;
			myOuterButton.BackColor = System.Drawing.SystemColors.Control;
			myOuterButton.Font = System.Drawing.SystemFonts.DialogFont;
			myOuterButton.TabIndex = 0;
			myOuterButton.Click += onSelectButtonClick;
			myOuterButton.Paint += onSelectButtonPaint;
			myOuterButton.CheckedChanged += onCheckedChanged;

			myInnerButton = new RadioButton();
			myInnerButton.Appearance = Appearance.Button;
			myInnerButton.Visible = false;
			myInnerButton.BackColor = System.Drawing.SystemColors.Control;
			myInnerButton.Font = System.Drawing.SystemFonts.DialogFont;
			myInnerButton.TabIndex = 0;
			myInnerButton.Click += onSelectButtonClick;
			myInnerButton.Paint += onSelectButtonPaint;
			myInnerButton.CheckedChanged += onCheckedChanged;
			
			myApplyButton = new Button();
			myApplyButton.Visible = false;
			myApplyButton.BackColor = System.Drawing.SystemColors.Control;
			myApplyButton.Font = System.Drawing.SystemFonts.DialogFont;
			myApplyButton.TabIndex = 0;
			myApplyButton.Click += onApplyButtonClick;
			myApplyButton.Paint += onApplyButtonPaint;
		}

		/// <summary>
		/// Gets and sets the document object.
		/// </summary>
		public OccDocument Document
		{
			get
			{
				return myDocument;
			}
			set
			{
				// Shape IDs belong to one document, so both lists are emptied when the document
				// changes.
				myDocument = value;
				myOuterShapes.Clear();
				myInnerShapes.Clear();
			}
		}
		
		/// <summary>
		/// Gets a list of outer shapes as an integer array.
		/// </summary>
		[TypeConverter(typeof(ObjectListTypeConverter))]
		[LocalizedDisplayName("PR_OUTER_NAME", "PropertyBooleanBase")]
		[PropertyOrder(10)]
		[LocalizedCategory("CAT_GEOMETRY", "PropertyBooleanBase")]
		[LocalizedDescription("PR_GEOMETRY1_DESCR", "PropertyBooleanBase")]
		[Editor(typeof(SelectButtonEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ReadOnly(false)]
		public int[] OuterShapes
		{
			get
			{
				// A new array is returned on every call. Changing it does not affect the stored
				// lists.
				int[] shapes = null;
				shapes = new int[myOuterShapes.Count];
				for(int i = 0; i < myOuterShapes.Count; i++)
				{
					shapes[i] = myOuterShapes[i];
				}
				return shapes;
			}
		}
		
		/// <summary>
		/// Gets a list of inner shapes as an integer array.
		/// </summary>
		[TypeConverter(typeof(ObjectListTypeConverter))]
		[LocalizedDisplayName("PR_INNER_NAME", "PropertyBooleanBase")]
		[PropertyOrder(11)]
		[LocalizedCategory("CAT_GEOMETRY", "PropertyBooleanBase")]
		[LocalizedDescription("PR_GEOMETRY2_DESCR", "PropertyBooleanBase")]
		[Editor(typeof(SelectButtonEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ReadOnly(false)]
		public int[] InnerShapes
		{
			get
			{
				int[] shapes = null;
				shapes = new int[myInnerShapes.Count];
				for(int i = 0; i < myInnerShapes.Count; i++)
				{
					shapes[i] = myInnerShapes[i];
				}
				return shapes;
			}
		}

		/// <summary>
		/// Gets and sets a flag that indicates whether to perform the apply procedure or not.
		/// </summary>
		[LocalizedCategory("CAT_OPERATION", "PropertyBooleanBase")]
		[System.ComponentModel.Editor(typeof(ApplyButtonEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDisplayName("PR_DO_APPLY_NAME", "PropertyBooleanBase")]
		[LocalizedDescription("PR_DO_APPLY_DESCR", "PropertyBooleanBase")]
		[DefaultValue(false)]
		public bool DoApply
		{
			get
			{
				return myApply;
			}
			set
			{
				// Only a true value raises Apply. Assigning false just resets the flag.
				myApply = value;
				if(myApply == true && Apply != null)
				{
					Apply(this, new System.EventArgs());
				}
			}
		}
		
		/// <summary>
		/// This is the associated control with the participating property grid.
		/// </summary>
		[Browsable(false)]
		public PropertyGrid View
		{
			get
			{
				return myGrid;
			}
			set
			{
				// The buttons and handlers must be detached from the old grid before the field is
				// replaced. Otherwise they would stay on a grid this object no longer tracks.
				this.uninstallEventHandlers();
				
				myGrid = value;
				
				this.installEventHandlers();
			}
		}
		
		/// <summary>
		/// Initializes the new created property object.
		/// </summary>
		public virtual void Init()
		{
			myApply = false;
			myOuterShapes.Clear();
			myInnerShapes.Clear();

			// After a reset, selection always starts in outer mode. Modified is raised even when
			// nothing was selected before.
			if (myOuterButton.Checked == false) 
			{
				myOuterButton.Checked = true;
				myInnerButton.Checked = false;
			} 
			RaiseModified();
		}

		/// <summary>
		/// Adds a list of new shapes to the currently selected objects.
		/// </summary>
		/// <param name="selectedObjs">List of selected objects.</param>
		/// <returns>True, for outer contour button otherwise false for inner contour button.</returns>
		public virtual bool AddShapes(IList<int> selectedObjs)
		{
			// add the outer shapes
			if(myOuterButton.Checked == true) 
			{
				for(int i = 0; i < selectedObjs.Count; i++) 
				{				
					int value = selectedObjs[i];
					
					// An ID is moved rather than duplicated, so the outer and inner lists never
					// share an ID.
					if(myInnerShapes.Contains(value)) 
					{
						myInnerShapes.Remove(value);
					}
					if(myOuterShapes.Contains(value) == false)
					{
						myOuterShapes.Add(value);
                        // The return value changes only when an ID is actually added. If every ID
                        // was already in the list, or the list is empty, the previous mode is
                        // returned. Modified is raised in every case.
                        isOuterButtonCheck = true;
                    }
				}
			}
			// add the inner shapes
			if(myInnerButton.Checked == true) 
			{
				for(int i = 0; i < selectedObjs.Count; i++) 
				{				
					int value = selectedObjs[i];
					
					if(myOuterShapes.Contains(value))
					{
						myOuterShapes.Remove(value);
					}
					if(myInnerShapes.Contains(value) == false)
					{
						myInnerShapes.Add(value);
                        isOuterButtonCheck = false;
                    }
				}

			}
			// raise the modified method
			RaiseModified();
			return isOuterButtonCheck;
		}

		/// <summary>
		/// Removes a shape from the document object and the user interface.
		/// </summary>
		/// <param name="value">Shape value (int).</param>
		public virtual void RemoveShape(int value)
		{
			// Because the lists are kept disjoint, removing from one list is enough. An ID found
			// in neither list leaves both unchanged, but Modified is still raised.
			if(myOuterShapes.Contains(value))
			{
				myOuterShapes.Remove(value);
			}
			else
			{
				myInnerShapes.Remove(value);
			}
			RaiseModified();
		}

		/// <summary>
		/// Raises the modified event.
		/// </summary>
		protected void RaiseModified()
		{
			if(Modified != null) 
			{
				Modified(this, new System.EventArgs());
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// This method adds the selector button to the current gridview and adds the event handler to this control.
		/// </summary>
		private void installEventHandlers()
		{
			Control control = null;
			Object gridEntries = null;
			FieldInfo fi = null;
			Type t = null;
			if(myGrid != null)
			{
				try
				{
					t = myGrid.GetType();
					fi = t.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
					if(fi != null)
					{
						gridEntries = fi.GetValue(myGrid);
						if(gridEntries != null && typeof(Control).IsInstanceOfType(gridEntries))
						{
							control = gridEntries as Control;
							// The buttons are added to the internal row view, so they share its
							// coordinate space with the rows that PaintValue measures.
							control.Controls.Add(myOuterButton);
							control.Controls.Add(myInnerButton);
							control.Controls.Add(myApplyButton);
							control.Invalidated += myGridHandler;
							control.MouseClick += myMouseClickHandler;
							// The grid is forced to repaint at once only when it has focus, so
							// that the buttons are positioned without waiting for the next paint.
							if(myGrid.ContainsFocus == true)
							{
								control.Invalidate();
								control.Update();
							}
						}
					}
				}
				catch(Exception)
				{
					// Ignore the exception if this happend
				}
			}
		}

		/// <summary>
		/// This method removes the selector button to the current gridview and adds the event handler to this control.
		/// </summary>
		private void uninstallEventHandlers()
		{
			Control control = null;
			Object gridEntries = null;
			FieldInfo fi = null;
			Type t = null;
			if(myGrid != null)
			{
				try
				{
					t = myGrid.GetType();
					fi = t.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
					if(fi != null)
					{
						gridEntries = fi.GetValue(myGrid);
						if(gridEntries != null && typeof(Control).IsInstanceOfType(gridEntries))
						{
							control = gridEntries as Control;
							// Control.Controls.Remove and event removal do nothing if the item was
							// never added. Calling this before any install therefore does no harm.
							control.Controls.Remove(myOuterButton);
							control.Controls.Remove(myInnerButton);
							control.Controls.Remove(myApplyButton);
							control.Invalidated -= myGridHandler;
							control.MouseClick -= myMouseClickHandler;
						}
					}
				}
				catch(Exception)
				{
					// Ignore the exception if this happend
				}
			}
		}

		/// <summary>
		/// Called on selection button clicked event. 
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for the event.</param>
		private void onSelectButtonClick(object sender, EventArgs e)
		{
			GridItem item = null;
			GridItem itemParent = null;
			GridItem itemGeometry = null;
			GridItem itemSelected = null;
			string item2Select = null;
			RadioButton button = null;
			
			if(myGrid != null)
			{
				item = myGrid.SelectedGridItem;
				button = sender as RadioButton;
				if(button == myOuterButton)
				{
					item2Select = "Outer";
				}
				else if(button == myInnerButton)
				{
					item2Select = "Inner";
				}
			
				if(item != null) 
				{
					itemParent = item;
					while(itemParent != null && itemParent.GridItemType != GridItemType.Root)
					{
						itemParent = itemParent.Parent;
					}
					if(itemParent != null)
					{
						// Grid items are looked up by their displayed labels. Renaming the
						// category or property display names changes what these lookups find.
						itemGeometry = itemParent.GridItems["Geometry"];
						if(itemGeometry != null)
						{
							itemSelected = itemGeometry.GridItems[item2Select];
							// Selecting the row makes the grid paint it as current. The
							// RadioButton itself handles the checked state.
							myGrid.SelectedGridItem = itemSelected;
						}
					}
				}
			}
		}

		/// <summary>
		/// Called on selection button paint event.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for a paint event.</param>
		private void onSelectButtonPaint(object sender, PaintEventArgs e)
		{
			RadioButton button = null;
			string text = null;
			System.Drawing.StringFormat fmt = null;

			fmt = new System.Drawing.StringFormat();
			fmt.Alignment = System.Drawing.StringAlignment.Center;
			
			button = sender as RadioButton;
			if(button != null)
			{
				if(button.Checked == true)
				{
					// The text shows the mode. The checked button is the list that AddShapes
					// currently fills.
					text = "Selecting";
				}
				else
				{
					text = "Select";
				}
				e.Graphics.DrawString(text, SystemFonts.DialogFont, SystemBrushes.ControlText, (RectangleF)(Rectangle.Inflate(button.ClientRectangle, -1, -1)), fmt);
			}
		}
		
		/// <summary>
		/// Called on apply button clicked. 
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for the event.</param>
		private void onApplyButtonClick(object sender, EventArgs e)
		{
			GridItem itemParent = null;
			GridItem itemOption = null;
			GridItem item = null;
			GridItem itemSelected = null;
			
			if(myGrid != null)
			{
				item = myGrid.SelectedGridItem;
				// The Do Apply row is selected first, unless it already is. DoApply is then set to
				// true, which raises Apply.
				if(item != null && item.Label != "Do Apply")
				{
					itemParent = item;
					while(itemParent != null && itemParent.GridItemType != GridItemType.Root)
					{
						itemParent = itemParent.Parent;
					}
					if(itemParent != null)
					{
						itemOption = itemParent.GridItems["Operation"];
						if(itemOption != null)
						{
							itemSelected = itemOption.GridItems["Do Apply"];
							myGrid.SelectedGridItem = itemSelected;
						}
					}
				}
			}
			// This runs even without a grid, so Apply is raised whenever the button is pressed and
			// a handler is attached.
			DoApply = true;
		}

		/// <summary>
		/// Called on apply button paint event.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for a paint event.</param>
		private void onApplyButtonPaint(object sender, PaintEventArgs e)
		{
			System.Drawing.StringFormat fmt = null;
			Button button = null;

			fmt = new System.Drawing.StringFormat();
			fmt.Alignment = System.Drawing.StringAlignment.Center;

			button = sender as Button;
			e.Graphics.DrawString("Apply", SystemFonts.DialogFont, SystemBrushes.ControlText, (RectangleF)(Rectangle.Inflate(button.ClientRectangle, -1, -1)), fmt);
		}

		/// <summary>
		/// This method set the toolbutton visibility to false in this are invalidated by edit and dropdown button.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for the non-client area paint event.</param>
		private void onGridInvalidated(object sender, InvalidateEventArgs e)
		{
			GridItem item = null;
			Type t = null;
			Object dropDownButton = null;
			Object editObject = null;
			Object gridObject = null;
			FieldInfo fi = null;
			Rectangle rect1;
			Rectangle rect2;
			Rectangle rect3;
			
			rect1 = myOuterButton.Bounds;
			// A button overlapping the repainted area is hidden. PaintValue shows it again at the
			// recomputed row position during that repaint.
			if(e.InvalidRect.IntersectsWith(rect1))
			{
				myOuterButton.Visible = false;
			}
			rect2 = myInnerButton.Bounds;
			if(e.InvalidRect.IntersectsWith(rect2))
			{
				myInnerButton.Visible = false;
			}
			rect3 = myApplyButton.Bounds;
			if(e.InvalidRect.IntersectsWith(rect3))
			{
				myApplyButton.Visible = false;
			}
			if(myGrid != null)
			{
				if(myOuterButton.Parent != null || myInnerButton.Parent != null || myApplyButton.Parent != null)
				{
					item = myGrid.SelectedGridItem;
					if(item != null && item.GridItemType == GridItemType.Property) {
						// For the three button-backed properties, the grid's own text box and
						// drop-down button are hidden so they do not cover the select and apply
						// buttons.
						if(item.PropertyDescriptor.Name == "OuterShapes" || item.PropertyDescriptor.Name == "InnerShapes" || item.PropertyDescriptor.Name == "DoApply")
						{
							try
							{
								t = myGrid.GetType();
								fi = t.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
								if(fi != null)
								{
									gridObject = fi.GetValue(myGrid);
									t = gridObject.GetType();
									// "Edit" and "DropDownButton" are non-public properties of the
									// internal row view, read through reflection.
									editObject = t.InvokeMember("Edit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, gridObject, new object[] {});
									if(editObject != null)
									{
										(editObject as Control).Visible = false;
									}
									dropDownButton = t.InvokeMember("DropDownButton", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, gridObject, new object[] {});
									if(dropDownButton != null)
									{
										(dropDownButton as Control).Visible = false;
									}
								}
							}
							catch(Exception)
							{
								// Ignore the exception if this happend
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Called when the mouse is clicked on associated control.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for a mouse event.</param>
		private void onMouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				GridItem item = null;
				string name = null;
				GALDELIO.Core.IContracts.EventArgs.PopupEventArgs popup = null;
				// A right click usually lands on a "[i]" child row, so its parent identifies
				// whether the outer or inner list is meant.
				item = myGrid.SelectedGridItem.Parent;
				if(PopupRequested != null && item.PropertyDescriptor != null)
				{
					name = item.PropertyDescriptor.Name;
					if (name.Equals("OuterShapes"))
					{
						// The live list is passed, not a copy, so the popup's handler works on the
						// current selection.
						popup = new GALDELIO.Core.IContracts.EventArgs.PopupEventArgs(myOuterShapes, GALDELIO.Core.IContracts.ViewType.View2D, myGrid, e.X, e.Y);
					}
					if (name.Equals("InnerShapes"))
					{
						popup = new GALDELIO.Core.IContracts.EventArgs.PopupEventArgs(myInnerShapes, GALDELIO.Core.IContracts.ViewType.View2D, myGrid, e.X, e.Y);
					}
					// If the parent is neither shape list, the event is raised with a null
					// argument.
					PopupRequested(this, popup);
				}
			}
		}

		/// <summary>
		/// Called on check changed event.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		/// <param name="e">Provides data for the event.</param>
		private void onCheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons report here. Switching modes can raise this once for the button
			// being unchecked and once for the one being checked.
			if(CheckedChanged != null)
			{
				CheckedChanged(this, new EventArgs());
			}
		}

		#endregion

	}

}
