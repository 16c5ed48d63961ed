using System;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
using System.Collections.Generic;
using GALDELIO.Core;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Operationsklasse zur Selektion von Linien anhand der gewählten Apertur.
	/// </summary>
	sealed internal partial class OperationSelectByAperture : OperationController, IParameterizable
	{
		private readonly ApertureListModel myApertureModel;
		private readonly OperationParametersContainer myParameters = new OperationParametersContainer();

		public OperationSelectByAperture()
			: base((int)OperationID2DBase.SelectByAperture)
		{
			myApertureModel = new ApertureListModel(UILogicController.Document as OccDocument, string.Empty);
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		#region Event handler
		/// <summary>
		/// This method is called if the document within the OccApplication has changed.
		/// </summary>
		/// <param name="sender">Object that sends the message</param>
		/// <param name="args">Messag of changes in the document</param>
		void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			// A missing document or one that is not an OccDocument clears the aperture model, so
			// later lookups never run against a document that has been replaced.
			if ((args != null) && (args.Document as OccDocument) != null)
			{
				this.myApertureModel.Document = args.Document as OccDocument;
			}
			else
			{
				this.myApertureModel.Document = null;
			}
		}
		#endregion

		#region IOperation Members
		/// <summary>
		/// Implementation of the method we have to implement by deriving from OperationController. 
		/// This method returns true when the operation is granted in the actual application context.
		/// </summary>
		/// <returns>True, if operation is granted, otherwise false</returns>
		public override bool IsGranted()
		{
			return true;
		}

		protected override void startOperation()
		{
			object theParam = myParameters.GetLastParameter();
			// Only the select-by-aperture operation selects anything; a missing parameter or
			// any other ID ends the operation with the selection unchanged.
			if ((this.ID == (int)OperationID2DBase.SelectByAperture) && (theParam != null))
			{
				// Only an IdEventArgs parameter carries an aperture ID; any other parameter type
				// is ignored.
				if (theParam is IdEventArgs)
				{
					// Zur entsprechenden ID die zugehörige Apertur holen
					int myApertureID = (theParam as IdEventArgs).ID;
					// alle Elemente mit dieser Apertur
					IList<int> myElements = this.myApertureModel.GetObjectsWithAperture(myApertureID);
					// A null result leaves the current selection untouched rather than clearing
					// it.
					if (myElements != null)
					{
						UILogicController.SelectionController.SetSelected(myElements);
					}
				}
			}

			// Operation beenden
			this.Commit();
		}

		/// <summary>
		/// Nothing needs undoing on abort, because all of the work is done in startOperation before
		/// Commit.
		/// </summary>
		protected override void abortOperation()
		{
		}

		protected override void commitOperation()
		{
		}


		protected override void stopOperation()
		{		
		}

		protected override void resumeOperation()
		{
		}

		protected override void suspendOperation()
		{
		}

		/// <summary>
		/// This method overwrites <see cref="System.Object.ToString"/> 
		/// and should be implemented to return a unique string for 
		/// each implemented IOperation.
		/// </summary>
		/// <returns>Returns a string that represents the current IOperation</returns>
		public override string ToString()
		{
			// The name comes from OperationStack, so the string for this operation is built the
			// same way as for the other operations.
			return OperationStack.ToString(this);
		}
		#endregion

		#region IParameterizable Members
		/// <summary>
		/// Setzt den Parameter
		/// </summary>
		/// <param name="theParameter">zu setzender Parameter</param>
		public void SetParameter(object theParameter)
		{
			// Parameters are stacked, and startOperation reads only the last one added.
			this.myParameters.AddParameter(theParameter);
		}
		#endregion
	}
}
