/*
 * Turns button clicks into controller operations and exposes the operator's inputs for whoever
 * handles them. Each mapped button raises OperationCalled with its operation. The handler then
 * reads the selected holder, tool type, offset or adjust value through the getter properties. Tool
 * state flows back through CurrentToolInformation into the property grid, and SetMode shows or
 * hides the advanced controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;
using static GALDELIO.Pritalio.Machines.Common.DummyTools;

namespace GALDELIO.Pritalio.Machines.UI
{
	public partial class DummyToolExchangeForm : FormBase
	{
		/// <summary>
		/// Links each action button to the operation it requests. It is filled once by initButtons
		/// and used by Button_Click to look up which operation to raise.
		/// </summary>
		private Dictionary<Button,DummyToolExchangeController.Operations> m_Operations;

		public event EventHandler<DummyToolExchangeController.OperationEventArgs> OperationCalled;

		public DummyToolExchangeForm ( )
		{
			// This must run first, because initButtons uses the button instances created here as
			// dictionary keys.
			InitializeComponent ( );
			initButtons ( );
			initComboBoxes ( );
		}


		/// <summary>
		/// Both combo boxes get every DummyToolTypes value except Unknown. Unknown is therefore
		/// never selectable, and the Selected...Type getters use it to mean that nothing is chosen.
		/// </summary>
		private void initComboBoxes ( )
		{
			comboBoxToolTypeForExchange.Items.Clear ( );
			foreach ( DummyToolTypes theType in DummyToolTypes.GetValues ( typeof ( DummyToolTypes ) ) )
			{
				if ( theType == DummyToolTypes.Unknown )
				{
					continue;
				}
				comboBoxToolTypeForExchange.Items.Add ( theType );
			}

			comboBoxCurrentTooltype.Items.Clear ( );
			foreach ( DummyToolTypes theType in DummyToolTypes.GetValues ( typeof ( DummyToolTypes ) ) )
			{
				if ( theType == DummyToolTypes.Unknown )
				{
					continue;
				}
				comboBoxCurrentTooltype.Items.Add ( theType );
			}
		}


		private void initButtons ( )
		{
			// Dictionary.Add throws on a duplicate key, so each button can be mapped to only one
			// operation.
			m_Operations = new Dictionary<Button,DummyToolExchangeController.Operations> ( );
			m_Operations.Add ( buttonSetCurrentToolType, DummyToolExchangeController.Operations.SetCurrentLoadedTooltype );
            m_Operations.Add ( buttonChangeOffset, DummyToolExchangeController.Operations.ChangeOffset );

            m_Operations.Add ( buttonExchangeTool, DummyToolExchangeController.Operations.Exchange );
			m_Operations.Add ( buttonCurrentToolId, DummyToolExchangeController.Operations.SetCurrentTool );

			m_Operations.Add ( buttonLayDown, DummyToolExchangeController.Operations.RemoveTool );
			m_Operations.Add ( buttonExchangeAndAdjust, DummyToolExchangeController.Operations.ExchangeAndAdjustToDefault );
			m_Operations.Add ( buttonExchangeAndAdjustToValue, DummyToolExchangeController.Operations.ExchangeAndAdjustToSpecificValue );
			m_Operations.Add ( buttonAdjustToValue, DummyToolExchangeController.Operations.AdjustWidthToValue );

			m_Operations.Add ( buttonMoveToLayDownPos, DummyToolExchangeController.Operations.MoveToLayDownPos );
			m_Operations.Add ( buttonMoveToDropPos, DummyToolExchangeController.Operations.MoveToDropPos );
			m_Operations.Add ( buttonTowardsMagazine, DummyToolExchangeController.Operations.MoveTowardsMagazine );
			m_Operations.Add ( buttonFromMagazine, DummyToolExchangeController.Operations.MoveFromMagazine );
			m_Operations.Add ( buttonRefresh, DummyToolExchangeController.Operations.Refresh );

			m_Operations.Add ( buttonUseChangedValues, DummyToolExchangeController.Operations.UseChangedValues );

			// All mapped buttons share one handler; a button not added above raises nothing when
			// clicked.
			foreach ( Button theButton in m_Operations.Keys )
			{
				theButton.Click += Button_Click;
			}
		}


		private void Button_Click ( object sender, EventArgs e )
		{
			if ( ( sender is Button ) && m_Operations.ContainsKey ( sender as Button ) )
			{
				fireOperationCalled ( m_Operations[sender as Button] );
			}
		}


		/// <summary>
		/// With no subscriber the click is dropped silently. The event args carry only the
		/// operation, so the listener must read any inputs from this form's properties.
		/// </summary>
		private void fireOperationCalled ( DummyToolExchangeController.Operations theOperation )
		{
			if ( OperationCalled != null )
			{
			    OperationCalled(this, new DummyToolExchangeController.OperationEventArgs(theOperation));
			}
		}


		public DummyToolExchangeController.CurrentToolInformation CurrentToolInformation
		{
			set
			{
				ThreadSafeAccess.SetPropertyGridObject ( this,propertyGridParameters,value );
			}
		}


		public int SelectedHolderForSetTool
		{
			get
			{
				// The cast from decimal to int truncates toward zero.
				return ( int ) numericUpDownCurrentToolId.Value;
			}
		}


		public int SelectedHolderForExchangeTool
		{
			get
			{
				return ( int ) numericUpDownHolderForExchange.Value;
			}
		}


		public double SelectedValueForChangeOffset_mm
		{
			get
			{
				// The offset spinner keeps three decimal places, so for example 1.250 becomes
				// 1.25.
				return ( double ) numericUpDownOffset.Value;
			}
		}


		public DummyToolTypes SelectedTypeForSetTool
		{
			get
			{
				// When nothing is selected this returns Unknown, which callers should treat as no
				// type chosen.
				if ( ( comboBoxCurrentTooltype.SelectedItem != null ) && comboBoxCurrentTooltype.SelectedItem is DummyToolTypes )
				{
					return ( DummyToolTypes ) comboBoxCurrentTooltype.SelectedItem;
				}
				return DummyToolTypes.Unknown;
			}
		}


		public DummyToolTypes SelectedTypeForExchangeTool
		{
			get
			{
				if ( ( comboBoxToolTypeForExchange.SelectedItem != null ) && comboBoxToolTypeForExchange.SelectedItem is DummyToolTypes )
				{
					return ( DummyToolTypes ) comboBoxToolTypeForExchange.SelectedItem;
				}
				return DummyToolTypes.Unknown;
			}
		}


		public double AdjustValue
		{
			get
			{
				return ( double ) numericUpDownAdjustValue.Value;
			}
			set
			{
				// NumericUpDown rejects a value outside its 0 to 330 range with an
				// ArgumentOutOfRangeException, so setting 400 throws instead of clamping.
				numericUpDownAdjustValue.Value = ( decimal ) value;
			}
		}


		public void SetMode ( SetUpControllerMode theMode )
		{
			// Any mode other than Advanced hides the listed controls and disables the property
			// grid; Advanced shows and enables them again.
			bool enabled = ( theMode == SetUpControllerMode.Advanced );

			ThreadSafeAccess.SetVisible ( buttonUseChangedValues, enabled );

			ThreadSafeAccess.SetVisible ( buttonTowardsMagazine, enabled );
			ThreadSafeAccess.SetVisible ( buttonFromMagazine, enabled );
			ThreadSafeAccess.SetVisible ( buttonMoveToLayDownPos, enabled );
			ThreadSafeAccess.SetVisible ( numericUpDownOffset, enabled );
			ThreadSafeAccess.SetVisible ( buttonChangeOffset, enabled );
			ThreadSafeAccess.SetControlEnabled ( propertyGridParameters, enabled );
			ThreadSafeAccess.SetVisible ( buttonMoveToDropPos, enabled );
		}
	}
}
