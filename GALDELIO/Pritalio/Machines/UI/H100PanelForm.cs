/*
 * Service panel window that turns button presses into numbered machine actions for whoever
 * subscribes. The constructor first creates and places the buttons, then maps twelve of them to
 * enum values and attaches one shared Click handler to each mapped button. When a mapped button is
 * pressed, the handler looks up its action and raises the command event with that action's numeric
 * value. Subscribers attach through custom event accessors, which store the handler list in a
 * private field that the fire method reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.Machines.UI;

public class H100PanelForm : Form
{
	/// <summary>
	/// Subscribers receive these values as ints, so reordering or inserting members changes the
	/// number every later action sends.
	/// </summary>
	public enum H100PActions
	{
		/// <summary>
		/// EnablePneumatic is 0 and each later member counts up by one, so
		/// MoveMainHeadToExchangePos is 10 and Close is 12.
		/// </summary>
		EnablePneumatic,
		DisablePneumatic,
		MoveMagUp,
		MoveMagDown,
		OpenAuxClamp,
		CloseAuxClamp,
		OpenMainClamp,
		CloseMainClamp,
		OpenExchangeHelper,
		CloseExchangeHelper,
		MoveMainHeadToExchangePos,
		MoveAuxHeadToExchangePos,
		Close
	}

	/// <summary>
	/// Pairs each command button with the action it sends; it is filled once during construction
	/// and read on every click.
	/// </summary>
	private Dictionary<Button, H100PActions> m_H100PActionsCommandsButtons;

	/// <summary>
	/// Backing list for H100PActionsCommandEvent; it stays null until a handler is added.
	/// </summary>
	private EventHandler<IdEventArgs> myH100PActionsCommandEvent;

	private EventHandler<MsgEventArgs> myH100PActionsSendCommandEvent;

	private IContainer components;

	private Button m_buttonPneuOn;

	private Button m_buttonPneuOff;

	private Button m_buttonMoveMagUp;

	private Button m_buttonMoveMagDown;

	private Button m_buttonOpenMainClamp;

	private Button m_buttonCloseMainClamp;

	private Button m_buttonOpenAuxClamp;

	private Button m_buttonMoveMainClampToExchange;

	private Button m_buttonCloseExchangeHelper;

	private Button m_buttonCloseAuxClamp;

	private Button m_buttonOpenExchangeHelper;

	private Button m_buttonMoveAuxClampToExchange;

	private Button button7;

	public event EventHandler<IdEventArgs> H100PActionsCommandEvent
	{
		add
		{
			// Combine with a null list yields the handler alone; removing the last handler sets
			// the field back to null, which the fire methods check.
			myH100PActionsCommandEvent = (EventHandler<IdEventArgs>)Delegate.Combine(myH100PActionsCommandEvent, value);
		}
		remove
		{
			// Delegate.Remove returns the list unchanged when the handler was never added, so an
			// extra unsubscribe does no harm.
			myH100PActionsCommandEvent = (EventHandler<IdEventArgs>)Delegate.Remove(myH100PActionsCommandEvent, value);
		}
	}

	public event EventHandler<MsgEventArgs> H100PActionsSendCommandEvent
	{
		add
		{
			myH100PActionsSendCommandEvent = (EventHandler<MsgEventArgs>)Delegate.Combine(myH100PActionsSendCommandEvent, value);
		}
		remove
		{
			myH100PActionsSendCommandEvent = (EventHandler<MsgEventArgs>)Delegate.Remove(myH100PActionsSendCommandEvent, value);
		}
	}

	public H100PanelForm()
	{
		InitializeComponent();
		// Must run after InitializeComponent, because the buttons are the dictionary keys and a
		// null key makes Add throw.
		initCommandButtons();
	}

	private void initCommandButtons()
	{
		m_H100PActionsCommandsButtons = new Dictionary<Button, H100PActions>();
		// Add throws on a duplicate key, so each button may be mapped to only one action.
		m_H100PActionsCommandsButtons.Add(m_buttonPneuOn, H100PActions.EnablePneumatic);
		m_H100PActionsCommandsButtons.Add(m_buttonPneuOff, H100PActions.DisablePneumatic);
		m_H100PActionsCommandsButtons.Add(m_buttonMoveMagUp, H100PActions.MoveMagUp);
		m_H100PActionsCommandsButtons.Add(m_buttonMoveMagDown, H100PActions.MoveMagDown);
		m_H100PActionsCommandsButtons.Add(m_buttonOpenAuxClamp, H100PActions.OpenAuxClamp);
		m_H100PActionsCommandsButtons.Add(m_buttonCloseAuxClamp, H100PActions.CloseAuxClamp);
		m_H100PActionsCommandsButtons.Add(m_buttonOpenMainClamp, H100PActions.OpenMainClamp);
		m_H100PActionsCommandsButtons.Add(m_buttonCloseMainClamp, H100PActions.CloseMainClamp);
		// The order of Add calls need not match the enum order, because clicks look the action up
		// by button, not by position.
		m_H100PActionsCommandsButtons.Add(m_buttonMoveAuxClampToExchange, H100PActions.MoveAuxHeadToExchangePos);
		m_H100PActionsCommandsButtons.Add(m_buttonMoveMainClampToExchange, H100PActions.MoveMainHeadToExchangePos);
		m_H100PActionsCommandsButtons.Add(m_buttonOpenExchangeHelper, H100PActions.OpenExchangeHelper);
		m_H100PActionsCommandsButtons.Add(m_buttonCloseExchangeHelper, H100PActions.CloseExchangeHelper);
		// Handlers are attached once per mapped button; running this again would raise every press
		// twice.
		connectCommandsToEvent();
	}

	private void connectCommandsToEvent()
	{
		// Only the map's keys get the handler here, so any other button on the form stays unwired
		// by this loop.
		foreach (Button key in m_H100PActionsCommandsButtons.Keys)
		{
			key.Click += H100PActionsCommandsButtons_Click;
		}
	}

	private void H100PActionsCommandsButtons_Click(object sender, EventArgs e)
	{
		// The type test guards the casts below; a sender that is not a Button is ignored without
		// raising anything.
		if (sender is Button)
		{
			// Only mapped buttons reach the command event; any other button wired to this handler
			// shows the service notice instead.
			if (m_H100PActionsCommandsButtons.ContainsKey(sender as Button))
			{
				// ContainsKey was checked just before, so this indexer lookup cannot throw
				// KeyNotFoundException.
				fireLPActionsCommandEvent(m_H100PActionsCommandsButtons[sender as Button]);
			}
			else
			{
				UIHelper.ShowServiceInfo(this, "Functionality not implemented :-(");
			}
		}
	}

	private void fireLPActionsCommandEvent(H100PActions aCommand)
	{
		// With no subscriber a press has no effect on the machine.
		if (this.myH100PActionsCommandEvent != null)
		{
			// The payload is the enum's numeric value; MoveMagUp, for example, is sent as 2.
			this.myH100PActionsCommandEvent(this, new IdEventArgs((int)aCommand));
		}
	}

	private void fireLPActionsSendCommandEvent(string aMachineCommand)
	{
		if (this.myH100PActionsSendCommandEvent != null)
		{
			this.myH100PActionsSendCommandEvent(this, new MsgEventArgs(aMachineCommand));
		}
	}

	/// <summary>
	/// Disposes only the designer container; the buttons are released through the Controls
	/// collection by the base class.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// The components container is disposed only on an explicit Dispose call, and only when it
		// exists; this method never creates it.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Buttons get fixed pixel positions in two columns, at x 12–13 and x 149, spaced 29 pixels
	/// apart. The two exchange-position buttons use a 5.25-point font so their longer labels fit in
	/// 130 pixels. SuspendLayout and ResumeLayout group these changes into a single layout pass.
	/// </summary>
	private void InitializeComponent()
	{
		this.m_buttonPneuOn = new System.Windows.Forms.Button();
		this.m_buttonPneuOff = new System.Windows.Forms.Button();
		this.m_buttonMoveMagUp = new System.Windows.Forms.Button();
		this.m_buttonMoveMagDown = new System.Windows.Forms.Button();
		this.m_buttonOpenMainClamp = new System.Windows.Forms.Button();
		this.m_buttonCloseMainClamp = new System.Windows.Forms.Button();
		this.m_buttonOpenAuxClamp = new System.Windows.Forms.Button();
		this.m_buttonMoveMainClampToExchange = new System.Windows.Forms.Button();
		this.m_buttonCloseExchangeHelper = new System.Windows.Forms.Button();
		this.m_buttonCloseAuxClamp = new System.Windows.Forms.Button();
		this.m_buttonOpenExchangeHelper = new System.Windows.Forms.Button();
		this.m_buttonMoveAuxClampToExchange = new System.Windows.Forms.Button();
		this.button7 = new System.Windows.Forms.Button();
		base.SuspendLayout();
		this.m_buttonPneuOn.Location = new System.Drawing.Point(13, 13);
		this.m_buttonPneuOn.Name = "m_buttonPneuOn";
		this.m_buttonPneuOn.Size = new System.Drawing.Size(130, 23);
		this.m_buttonPneuOn.TabIndex = 0;
		this.m_buttonPneuOn.Text = "PNEU_ON";
		this.m_buttonPneuOn.UseVisualStyleBackColor = true;
		this.m_buttonPneuOff.Location = new System.Drawing.Point(12, 42);
		this.m_buttonPneuOff.Name = "m_buttonPneuOff";
		this.m_buttonPneuOff.Size = new System.Drawing.Size(131, 23);
		this.m_buttonPneuOff.TabIndex = 1;
		this.m_buttonPneuOff.Text = "PNEU_OFF";
		this.m_buttonPneuOff.UseVisualStyleBackColor = true;
		this.m_buttonMoveMagUp.Location = new System.Drawing.Point(13, 71);
		this.m_buttonMoveMagUp.Name = "m_buttonMoveMagUp";
		this.m_buttonMoveMagUp.Size = new System.Drawing.Size(130, 23);
		this.m_buttonMoveMagUp.TabIndex = 2;
		this.m_buttonMoveMagUp.Text = "MOVE_X_UP";
		this.m_buttonMoveMagUp.UseVisualStyleBackColor = true;
		this.m_buttonMoveMagDown.Location = new System.Drawing.Point(12, 100);
		this.m_buttonMoveMagDown.Name = "m_buttonMoveMagDown";
		this.m_buttonMoveMagDown.Size = new System.Drawing.Size(131, 23);
		this.m_buttonMoveMagDown.TabIndex = 3;
		this.m_buttonMoveMagDown.Text = "MOVE_X_DOWN";
		this.m_buttonMoveMagDown.UseVisualStyleBackColor = true;
		this.m_buttonOpenMainClamp.Location = new System.Drawing.Point(13, 129);
		this.m_buttonOpenMainClamp.Name = "m_buttonOpenMainClamp";
		this.m_buttonOpenMainClamp.Size = new System.Drawing.Size(130, 23);
		this.m_buttonOpenMainClamp.TabIndex = 4;
		this.m_buttonOpenMainClamp.Text = "OPEN_C1";
		this.m_buttonOpenMainClamp.UseVisualStyleBackColor = true;
		this.m_buttonCloseMainClamp.Location = new System.Drawing.Point(13, 158);
		this.m_buttonCloseMainClamp.Name = "m_buttonCloseMainClamp";
		this.m_buttonCloseMainClamp.Size = new System.Drawing.Size(130, 23);
		this.m_buttonCloseMainClamp.TabIndex = 5;
		this.m_buttonCloseMainClamp.Text = "CLOSE_C1";
		this.m_buttonCloseMainClamp.UseVisualStyleBackColor = true;
		this.m_buttonOpenAuxClamp.Location = new System.Drawing.Point(13, 187);
		this.m_buttonOpenAuxClamp.Name = "m_buttonOpenAuxClamp";
		this.m_buttonOpenAuxClamp.Size = new System.Drawing.Size(130, 23);
		this.m_buttonOpenAuxClamp.TabIndex = 6;
		this.m_buttonOpenAuxClamp.Text = "OPEN_C2";
		this.m_buttonOpenAuxClamp.UseVisualStyleBackColor = true;
		this.m_buttonMoveMainClampToExchange.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.m_buttonMoveMainClampToExchange.Location = new System.Drawing.Point(149, 71);
		this.m_buttonMoveMainClampToExchange.Name = "m_buttonMoveMainClampToExchange";
		this.m_buttonMoveMainClampToExchange.Size = new System.Drawing.Size(130, 23);
		this.m_buttonMoveMainClampToExchange.TabIndex = 7;
		this.m_buttonMoveMainClampToExchange.Text = "MOVE_C1_TO_EXPOS";
		this.m_buttonMoveMainClampToExchange.UseVisualStyleBackColor = true;
		this.m_buttonCloseExchangeHelper.Location = new System.Drawing.Point(149, 42);
		this.m_buttonCloseExchangeHelper.Name = "m_buttonCloseExchangeHelper";
		this.m_buttonCloseExchangeHelper.Size = new System.Drawing.Size(130, 23);
		this.m_buttonCloseExchangeHelper.TabIndex = 8;
		this.m_buttonCloseExchangeHelper.Text = "CLOSE_EX_HLP";
		this.m_buttonCloseExchangeHelper.UseVisualStyleBackColor = true;
		this.m_buttonCloseAuxClamp.Location = new System.Drawing.Point(13, 216);
		this.m_buttonCloseAuxClamp.Name = "m_buttonCloseAuxClamp";
		this.m_buttonCloseAuxClamp.Size = new System.Drawing.Size(130, 23);
		this.m_buttonCloseAuxClamp.TabIndex = 9;
		this.m_buttonCloseAuxClamp.Text = "CLOSE_C2";
		this.m_buttonCloseAuxClamp.UseVisualStyleBackColor = true;
		this.m_buttonOpenExchangeHelper.Location = new System.Drawing.Point(149, 13);
		this.m_buttonOpenExchangeHelper.Name = "m_buttonOpenExchangeHelper";
		this.m_buttonOpenExchangeHelper.Size = new System.Drawing.Size(130, 23);
		this.m_buttonOpenExchangeHelper.TabIndex = 10;
		this.m_buttonOpenExchangeHelper.Text = "OPEN_EX_HLP";
		this.m_buttonOpenExchangeHelper.UseVisualStyleBackColor = true;
		this.m_buttonMoveAuxClampToExchange.Font = new System.Drawing.Font("Microsoft Sans Serif", 5.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		this.m_buttonMoveAuxClampToExchange.Location = new System.Drawing.Point(149, 100);
		this.m_buttonMoveAuxClampToExchange.Name = "m_buttonMoveAuxClampToExchange";
		this.m_buttonMoveAuxClampToExchange.Size = new System.Drawing.Size(130, 23);
		this.m_buttonMoveAuxClampToExchange.TabIndex = 11;
		this.m_buttonMoveAuxClampToExchange.Text = "MOVE_C2_TO_EXPOS";
		this.m_buttonMoveAuxClampToExchange.UseVisualStyleBackColor = true;
		this.button7.Location = new System.Drawing.Point(149, 129);
		this.button7.Name = "button7";
		this.button7.Size = new System.Drawing.Size(130, 23);
		this.button7.TabIndex = 12;
		this.button7.Text = "button7";
		this.button7.UseVisualStyleBackColor = true;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(759, 262);
		base.Controls.Add(this.button7);
		base.Controls.Add(this.m_buttonMoveAuxClampToExchange);
		base.Controls.Add(this.m_buttonOpenExchangeHelper);
		base.Controls.Add(this.m_buttonCloseAuxClamp);
		base.Controls.Add(this.m_buttonCloseExchangeHelper);
		base.Controls.Add(this.m_buttonMoveMainClampToExchange);
		base.Controls.Add(this.m_buttonOpenAuxClamp);
		base.Controls.Add(this.m_buttonCloseMainClamp);
		base.Controls.Add(this.m_buttonOpenMainClamp);
		base.Controls.Add(this.m_buttonMoveMagDown);
		base.Controls.Add(this.m_buttonMoveMagUp);
		base.Controls.Add(this.m_buttonPneuOff);
		base.Controls.Add(this.m_buttonPneuOn);
		base.Name = "H100PanelForm";
		this.Text = "H100P Service Tab";
		base.ResumeLayout(false);
	}
}
