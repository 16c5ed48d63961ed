using System;
using System.Runtime.CompilerServices;
using JallaNex;


namespace EvreBex 
{
	/// <summary>
	///		SyriZaROI class
	///		This class serves as a simple shell. It has no direct connection to any image source.  
	/// </summary>
	public class SyriZaROI : IROI, IDisposable
	{
		//----------------------------------------------
		//	SyriZaROI constructor
		//----------------------------------------------
		/// <summary>
		///		this constructor creates a specific ROI.
		/// 
		///		<param name="roi">
		///			specific ROI
		///		</param>
		/// </summary>
		public SyriZaROI(ref  IPSize roi)
		{
			m_ROI  = roi;
			
			// The initial sizes below are taken after clamping, and SetDefault restores them
			// later. Construction raises no event.
			CheckROI(ref m_ROI);

			m_nWidth_Init  = m_ROI.nWidth;
			m_nHeight_Init = m_ROI.nHeight;

		}

		
		
		//----------------------------------------------
		//	Default constructor
		//----------------------------------------------
		/// <summary>
		///		Default constructor
		/// </summary>
		public SyriZaROI()
		{
			// All fields become -1, meaning undefined. A later SetDefault on this instance then
			// writes -1 sizes.
			Reset_Internal();
		}
		


		///---------------------------------------------
		///		IDisposable Members
		///---------------------------------------------

		//----------------------------------------------
		//	Dispose internal data
		//----------------------------------------------
		/// <summary>
		///		Dispose internal objects referenced by thisObject. This routine is called by the IDisposable.Dispose.
		/// </summary>
		private void DisposeInternal()
		{			
			if(m_lock is IDisposable) ((IDisposable)m_lock).Dispose();
		}



		//----------------------------------------------
		//	ROI
		//----------------------------------------------
		/// <summary>
		///		Set the internal ROI data.
		///		<value>
		///			Set the internal ROI data.
		///		</value>
		/// </summary>
		public virtual IPSize ROI
		{
			get { IPSize roi = default(IPSize); Get(ref roi); return roi; }
			set { Set(ref value); }
		}



		//----------------------------------------------
		//	Get
		//----------------------------------------------
		/// <summary>
		///		Get the internal ROI data.
		///
		///		<param name="roi">
		///			reference to a IPSIZE struct containing the ROI
		///		</param>
		/// </summary>
		public virtual void Get(ref IPSize roi)
		{
			// The copy is taken under the lock so it cannot mix fields from a concurrent Set.
			Lock();
			roi = m_ROI;
			Unlock();
		}



		//----------------------------------------------
		//	Set
		//----------------------------------------------
		/// <summary>
		///		Sets the Image ROI 
		///
		/// <param name="x">
		///			reference to x-offset of the ROI 
		///		</param>
		/// <param name="y">
		///			reference to y-offset of the ROI 
		///		</param>
		/// <param name="nWidth">
		///			width of the image
		///		</param>
		/// <param name="nHeight">
		///			height of the image
		///		</param>
		/// <param name="nROIWidth">
		///			reference to width  of the ROI in the image
		///		</param>
		/// <param name="nROIHeight">
		///			reference to height of the ROI in the image
		///		</param>
		/// </summary>
		public virtual void Set(int x, int y,
			                int nWidth, 
			                int nHeight, 
			                int nROIWidth, 
			                int nROIHeight,
							int nClientWidth,
							int nClientHeight)
		{
			IPSize roi = new IPSize();
			roi.nOffsX			= x;
			roi.nOffsY			= y;
			roi.nWidth			= nWidth;
			roi.nHeight			= nHeight;
			roi.nROIWidth		= nROIWidth;
			roi.nROIHeight		= nROIHeight;
			roi.nWndClientWidth	= nClientWidth;
			roi.nWndClientHeight= nClientHeight;

			Set(ref roi);
		}



		//----------------------------------------------
		//	Set
		//----------------------------------------------
		/// <summary>
		///		Sets the Image ROI 
		///
		/// <param name="x">
		///			reference to x-offset of the ROI 
		///		</param>
		/// <param name="y">
		///			reference to y-offset of the ROI 
		///		</param>
		/// <param name="nWidth">
		///			width of the image
		///		</param>
		/// <param name="nHeight">
		///			height of the image
		///		</param>
		/// <param name="nROIWidth">
		///			reference to width  of the ROI in the image
		///		</param>
		/// <param name="nROIHeight">
		///			reference to height of the ROI in the image
		///		</param>
		/// </summary>
		public virtual void Set(int x, int y,
			int nWidth, 
			int nHeight, 
			int nROIWidth, 
			int nROIHeight)
		{
			// This starts from the current ROI so the client window width and height are kept.
			IPSize roi = m_ROI;
			roi.nOffsX			= x;
			roi.nOffsY			= y;
			roi.nWidth			= nWidth;
			roi.nHeight			= nHeight;
			roi.nROIWidth		= nROIWidth;
			roi.nROIHeight		= nROIHeight;

			Set(ref roi);
		}



		//----------------------------------------------
		//	Set
		//----------------------------------------------
		/// <summary>
		///		Sets the Image ROI 
		///		<param name="roi">
		///			ROI to set
		///		</param>
		/// </summary>
		public virtual void Set(ref IPSize roi)
		{
			CheckROI(ref roi);

			// The comparison uses the clamped value, so a Set that clamps to the current ROI
			// raises no event.
			if(!roi.Equals(m_ROI))
			{
				Lock();
				m_ROI = roi;
				Unlock();

				// This is raised after Unlock, so handlers run without the lock held. They receive
				// the clamped copy, not the caller's original values.
				raise_ROIChanged(ref roi);
			}
		}



		//----------------------------------------------
		//	Reset
		//----------------------------------------------
		/// <summary>
		///		Reset the ROI
		/// </summary>
		public virtual void Reset()
		{
			Lock();
			Reset_Internal();
			Unlock();
		}
		
		//----------------------------------------------
		//	SetDefault
		//----------------------------------------------
		/// <summary>
		///		Reset the ROI to default
		/// </summary>
		public virtual void SetDefault()
		{
			Lock();
			m_ROI.nOffsX			= 0;
			m_ROI.nOffsY			= 0;
			// The client, ROI and image sizes all take the initial size. This skips CheckROI and
			// raises no ROIChanged.
			m_ROI.nWndClientWidth	= m_nWidth_Init;
			m_ROI.nROIWidth			= m_ROI.nWndClientWidth;
			m_ROI.nWidth			= m_ROI.nROIWidth;
			m_ROI.nWndClientHeight	= m_nHeight_Init;
			m_ROI.nROIHeight		= m_ROI.nWndClientHeight;
			m_ROI.nHeight			= m_ROI.nROIHeight;
			Unlock();
		}

		//----------------------------------------------
		//	ROIChanged
		//----------------------------------------------
		/// <summary>
		///		Event is raised when the ROI is changed.
		/// </summary>
		public virtual event IROI.ROIChangedDelegate ROIChanged
		{
			// Synchronized accessors lock on this instance, not on m_lock. Subscribing therefore
			// never blocks on ROI access.
			[MethodImplAttribute( MethodImplOptions.Synchronized )]
			add			
			{

				m_ROIChanged += value;
			}

			[MethodImplAttribute( MethodImplOptions.Synchronized)]
			remove		
			{
				m_ROIChanged -= value;
			}
		}
		
		//----------------------------------------------
		//	raise_ROIChanged
		//----------------------------------------------
		/// <summary>
		///		Raises a ROIChanged event. This function is invoked from within the class to raise the ROIChanged event.
		///		<param name="value0">
		///			reference to IPSize struct containing the ROI
		///		</param>
		/// </summary>
		[SpecialName()]
		protected virtual void raise_ROIChanged(ref  IPSize value0)
		{
			// The delegate is copied to a local so a concurrent remove cannot null it between the
			// check and the call.
			IROI.ROIChangedDelegate handler = m_ROIChanged;
			if (handler != null) 
			{
				handler(ref value0);
			}
		}








		///---------------------------------------------
		///		private routines
		///---------------------------------------------
		/// <summary>
		///		Reset_Internal: resets the ROI. Nothing is locked nor raised.
		/// </summary>
		private void Reset_Internal()
		{
			// The initial sizes are cleared as well, so SetDefault cannot restore the previous
			// sizes afterwards.
			m_ROI.nOffsX		= -1;
			m_ROI.nOffsY		= -1;
			m_nWidth_Init		= -1;
			m_ROI.nWidth		= -1;
			m_nHeight_Init		= -1;
			m_ROI.nHeight		= -1;
			m_ROI.nROIWidth		= -1;
			m_ROI.nROIHeight	= -1;
			m_ROI.nWndClientWidth	= -1;
			m_ROI.nWndClientHeight	= -1;
		}



		//----------------------------------------------
		//	CheckROI
		//----------------------------------------------
		/// <summary>
		///		Checks the ROI for validity.
		///		<param name="ROI">
		///			reference to the ROI to be checked.	
		///		</param>
		/// </summary>
		private void CheckROI(ref IPSize roi)
		{
			if(roi.nOffsX < 0)			roi.nOffsX			= 0;
			if(roi.nOffsY < 0)			roi.nOffsY			= 0;
			// Only negative sizes become 1. Zero passes through, and the client window sizes are
			// never checked.
			if(roi.nWidth < 0)			roi.nWidth			= 1;
			if(roi.nHeight < 0)			roi.nHeight			= 1;
			if(roi.nROIWidth < 0)		roi.nROIWidth		= 1;
			if(roi.nROIHeight < 0)		roi.nROIHeight		= 1;

			// Offsets are clamped before the ROI size so the ROI never reaches past the image
			// edge. Example: width 100, offset 120 and ROI width 50 give offset 99 and ROI width
			// 1.
			if(roi.nOffsX > roi.nWidth -1)	roi.nOffsX	= roi.nWidth-1;
			if(roi.nOffsY > roi.nHeight-1)	roi.nOffsY	= roi.nHeight-1;

			if(roi.nWidth < roi.nROIWidth)	roi.nROIWidth		= roi.nWidth;
			if(roi.nHeight < roi.nROIHeight) roi.nROIHeight		= roi.nHeight;

			if((roi.nOffsX + roi.nROIWidth) > roi.nWidth)
				roi.nROIWidth = roi.nWidth - roi.nOffsX;

			if((roi.nOffsY + roi.nROIHeight) > roi.nHeight)
				roi.nROIHeight = roi.nHeight - roi.nOffsY;
		}
	
		//----------------------------------------------
		//  Class Member variables
		//----------------------------------------------
		int m_nWidth_Init;				
		int m_nHeight_Init;				
		IPSize m_ROI;
		IROI.ROIChangedDelegate m_ROIChanged;
		/// <summary>
		/// The IntPtr is boxed once here, so Lock and Unlock always use the same object. Typing
		/// this field as IntPtr would box a new object on every call, and Monitor.Exit would then
		/// throw.
		/// </summary>
		ValueType m_lock = new IntPtr();    

		#region "Thread safty"
		protected void Lock() // Capsulated acquire
		{
			System.Threading.Monitor.Enter(m_lock);
		}
 
		protected void Unlock() // Capsulated release
		{
			System.Threading.Monitor.Exit(m_lock);
		}
		#endregion
		#region " IDisposable Support "

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) 
			{
				/*
				 * Release additional resources
				 */
				DisposeInternal();
			} 
			else 
			{
				/*
				 * Release additional resources
				 */
				DisposeInternal();
			}
		}

		public void Dispose() 
		{
			Dispose(true);
			// The object needs no finalizer pass once it has been disposed explicitly.
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
