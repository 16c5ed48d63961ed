/*
 * Holds unmanaged pointers to a grabber and a camera control plus a map of parameter sets, and
 * raises EvAnalogGrabberSettingsChanged on request. Lock and Unlock serialize access through an
 * EvreBexChainSync. Dispose, Dispose(bool) and the finalizer all reach
 * DeInitAnalogGrabberSettings, which disposes that sync object.
 */
using System;
using Infrastructure;
using JallaNex;

internal partial class GALDELIOAnalogGrabberSettings : IAnalogGrabberSettings, IDisposable
{

  public unsafe GALDELIOAnalogGrabberSettings(CLPKFGrabberBase* poGrabber, CLPKFCameraControlBase* poCameraControl, IParamSetMapGeneric<CImgChainParams> pParamSets)
	{
		// Each instance gets its own sync object, but that object's lock is static. All instances
		// therefore contend with every other EvreBexChainSync user.
		m_lock = new EvreBexChainSync();
		m_poGrabber = poGrabber;
		m_poCameraControl = poCameraControl;
		m_pParamSets = pParamSets;
	}

	public virtual event DeviceDelegates.ValueChangedDelegate<TImgChainParams> EvAnalogGrabberSettingsChanged;
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_EvAnalogGrabberSettingsChanged(TImgChainParams value0)
	{
		// Copying the event to a local before the null check means that a handler removed on
		// another thread between the check and the call cannot lead to invoking null.
		DeviceDelegates.ValueChangedDelegate<TImgChainParams> handler = EvAnalogGrabberSettingsChanged;
		if (handler != null)
		{
			handler(value0);
		}
	}
	private IParamSetMapGeneric<CImgChainParams> m_pParamSets;
	private unsafe CLPKFGrabberBase* m_poGrabber;
	private unsafe CLPKFCameraControlBase* m_poCameraControl;
	protected void Lock()
	{
		m_lock.LPKFICLock();
	}
	protected void Unlock()
	{
		m_lock.LPKFICUnlock();
	}
	private void Janus_Conversion_Helper1()
	{
		DeInitAnalogGrabberSettings();
	}

	~GALDELIOAnalogGrabberSettings()
	{
		Janus_Conversion_Helper1();
	}

	private void DeInitAnalogGrabberSettings()
	{
		// The constructor always assigns m_lock, so this check only guards against a null field.
		IDisposable hIfPointer = m_lock as IDisposable;
		if (hIfPointer != null)
		{
			hIfPointer.Dispose();
		}
	}

	EvreBexChainSync m_lock;

	protected virtual void Dispose(bool disposing)
	{
		if (disposing == true)
		{
			Janus_Conversion_Helper1();
		}
		else
		{
			DeInitAnalogGrabberSettings();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
