/*
 * Extends the common property factory with this module's property objects. It maps a selection to
 * a numeric type code and builds the matching property object for that code. The code comes from
 * the inherited lookup by ID, and a toolpath selection (code 5) is refined to a curve or element
 * code by its indices.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public class PropertyFactory : global::GALDELIO.Core.OCC.Common.PropertyFactory
	{
		private static int InsulationAlgoType;
		private static int ContourRoutingAlgoType;
		private static int ToolpathCurveType;
		private static int ToolpathElementType;
		private static int DocumentType;
		private static int MultiSelectedType;
		private Dictionary<int, object> myProperties;

		static PropertyFactory()
		{
			MultiSelectedType = 1006;
			DocumentType = 1005;
			ToolpathElementType = 1003;
			ToolpathCurveType = 1002;
			ContourRoutingAlgoType = 1001;
			InsulationAlgoType = 1000;
		}

		public PropertyFactory(OccDocument theDoc)
			: base(theDoc)
		{
			bool isConstructed = false;
			try
			{
				// Capacity is the number of ObjectType values plus eight.
				int capacity = Enum.GetValues(typeof(ObjectType)).Length + 8;
				myProperties = new Dictionary<int, object>(capacity);
				myProperties[DocumentType] = new PropertyDocument();
				myProperties[MultiSelectedType] = new PropertySelected();
				isConstructed = true;
			}
			finally
			{
				// If anything above throws, the partly built factory is disposed and the exception
				// still propagates.
				if (!isConstructed)
				{
					Dispose(true);
				}
			}
		}

		protected override int getObjectType(GALDELIO.Core.IContracts.ObjectWithComponents theSelected)
		{
			int objectType = getObjectType(theSelected.ID);
			if (objectType == 5)
			{
				// The element index is checked before the curve index, so a selection with
				// ElementIndex 2 and CurveIndex 0 yields 1003, not 1002.
				if (theSelected.ElementIndex != -1)
				{
					return ToolpathElementType;
				}
				if (theSelected.CurveIndex != -1)
				{
					return ToolpathCurveType;
				}
			}
			return objectType;
		}

		protected override PropertyIObject createIObjectProperty(int theObjectType)
		{
			switch (theObjectType)
			{
			case 11:
				return new PropertyAperture();
			case 3:
				return new PropertyGroup();
			case 12:
				return new PropertyText();
			case 15:
				return new PropertyPhase();
			case 5:
				return new PropertyToolpath2D();
			case 4:
				return new PropertyTool();
			case 1:
				return new PropertyGeom();
			case 1000:
				return new PropertyInsulation();
			case 1001:
				return new PropertyContourRouting();
			case 1002:
				return new PropertyToolpathCurve();
			case 1003:
				return new PropertyToolpathElement();
			case 17:
				return new PropertyGeomObject25D();
			// Any code not listed, including the document and multi-selection codes, yields null.
			default:
				return null;
			}
		}
	}
}
