using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.OCC.Algo;
namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Creates fiducials on the fiducial layer, then mirrors each new fiducial onto every
	/// silk-screen and solder-mask layer.
	/// </summary>
	internal class OperationCreateFiducial : OperationCreateByLayer
	{
		public OperationCreateFiducial()
			: base((int)OperationID2DBase.CreateFiducial)
		{
		}

		/// <summary>
		/// The circles the fixed-circle operation creates while this one runs are mirrored.
		/// </summary>
		protected override void startOperation()
		{
			IObjectsCreator aCreator = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.CreateFixedCircle) as IObjectsCreator;
			if (aCreator != null)
			{
				aCreator.NewObjectsCreated -= onCreateNewObject;
				aCreator.NewObjectsCreated += onCreateNewObject;
			}
			base.startOperation();
		}

		protected override void stopOperation()
		{
			IObjectsCreator aCreator = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.CreateFixedCircle) as IObjectsCreator;
			if (aCreator != null)
			{
				aCreator.NewObjectsCreated -= onCreateNewObject;
			}
			base.stopOperation();
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onCreateNewObject(object theSender, ObjectCollectionEventArgs theArgs)
		{
			IList<int> anItemIDs = null;
			IList<int> aNewItemIDs = null;
			List<int> aMaskObjs = null;
			List<int> aNewObjs = null;
			TransformModel aTransfModel = null;
			GeomBuildModel anAlgoModel = null;
			double aRadius;

			anItemIDs = new List<int>();
			aNewItemIDs = new List<int>();
			aMaskObjs = new List<int>();
			aNewObjs = new List<int>();
			aTransfModel = new TransformModel(UILogicController.Document as OccDocument);
			anAlgoModel = new GeomBuildModel(UILogicController.Document as OccDocument);

			// Only objects whose layer has fiducial technology are copied; the others in the event
			// are ignored, and if none qualify nothing is copied.
			foreach (int anID in theArgs.ObjectIDs)
			{
				if (LayerModel.TD_FIDUCIALS != myLayerModel.GetTechnology(myLayerModel.GetObjectLayer(anID)))
					continue;
				anItemIDs.Add(anID);
			}

			foreach (int aLayer in myLayerModel.GetLayersByTech(LayerModel.TD_SILK_SCREEN))
			{
				// A fresh copy set is made per target layer, so each layer owns its own objects
				// instead of sharing one set.
				aNewItemIDs = aTransfModel.CopyObjects(anItemIDs);
				myLayerModel.SetObjectsLayer(aNewItemIDs, aLayer);
				aNewObjs.AddRange(aNewItemIDs);
			}

			foreach (int aLayer in myLayerModel.GetLayersByTech(LayerModel.TD_SOLDER_MASK))
			{
				aNewItemIDs = aTransfModel.CopyObjects(anItemIDs);
				myLayerModel.SetObjectsLayer(aNewItemIDs, aLayer);
				aMaskObjs.AddRange(aNewItemIDs);
			}

			// The mask copies are added after the silk-screen copies, and aMaskObjs stays separate
			// so only those copies get resized.
			aNewObjs.AddRange(aMaskObjs);
			aRadius = UILogicController.PreferencesController.GetDoubleValue(CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SettingsDiverse.SETTINGS_ID);

			// The mask openings get three times the preference value used as the fiducial
			// diameter, e.g. a value of 0.2 gives a 0.6 opening; silk-screen copies keep the
			// original size.
			anAlgoModel.SetCircleDiametr(aMaskObjs, 3 * aRadius);
			// The originals are not in this list; only the copies are reported as new objects.
			NewObjectsCreate(new ObjectCollectionEventArgs(aNewObjs));
		}

		/// <summary>
		/// Return the layer technology descriptor.
		/// </summary>
		/// <returns>The layer technology descriptor.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override int GetLayerTechDescriptor()
		{
			return (LayerModel.TD_FIDUCIALS);
		}

		/// <summary>
		/// Returns the name of the corresponding PredefinedLayer. If right click on a
		/// laypermodel-item hits ocurr, the issue is that the layermodel item name and 
		/// configured predefined layer name don't match.
		/// </summary>
		/// <returns>The name of the predefined layer.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetPredefinedLayerName()
		{
			return("Fiducial");
		}

		/// <summary>
		/// Returns the tool tip of the predefined layers.
		/// </summary>
		/// <returns>The tool tip of the predefined layers.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override string GetPredefinedLayersToolTip()
		{
			return ("");
		}

		/// <summary>
		/// Get the create operation this operation is responibale for.
		/// </summary>
		/// <returns>The operation descriptor.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override IList<int> GetCreateOperations()
		{
			return new List<int>(new[] { (int)OperationID2DBase.CreateFixedCircle });
		}

		/// <summary>
		/// Overridden to use circle-specific input parameter.
		/// </summary>
		/// <returns>The operation parameter.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override object GetOperationParameter()
		{
			OperationCreateFixedCircle.QuiteInputParams anInputParams;

			anInputParams = default(OperationCreateFixedCircle.QuiteInputParams);
			anInputParams.OperationID = (int)OperationID2DBase.CreateFiducial;
			// The same preference value that later sizes the mask openings, so the openings are
			// always exactly three times this diameter.
			anInputParams.Diameter = UILogicController.PreferencesController.GetDoubleValue(CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SettingsDiverse.SETTINGS_ID);

			return (anInputParams);
		}
	}
}
