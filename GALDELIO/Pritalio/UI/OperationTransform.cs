namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Windows.Forms;

	using GALDELIO.Core.UI;
	using GALDELIO.Core.Utility.Maths;

	/// <summary>
	/// This is a operation transform class for coordinate transformations
	/// in the base class it is already described what a transformation is.
	/// We overwrite the methods so that they are displayed correctly for pritalio
	/// </summary>
	internal sealed partial class OperationTransform : GALDELIO.CPro2DBase.UI.OperationTransform
	{
        /// <summary>
        /// Zero constructor OperationTransform
        /// </summary>
        public OperationTransform()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// This function returns the center of the material.
		/// Without a material the base implementation is used.
		/// </summary>
		/// <param name="x">Returned the center of X</param>
		/// <param name="y">Returned the center of Y</param>
		/// <param name="z">Returned the half of Z</param>
		protected override void getCenterOfProcessingVolume(out double x, out double y, out double z)
		{
            Rect2D material;
            // z is filled with the material thickness even when no material is returned, but that
            // value is then thrown away because the base call overwrites it.
            OperationMaterialProperties.GetMaterialSize(out material, out z);
            if (material != null)
            {
                x = material.Center.X;
                y = material.Center.Y;
                // The centre height is half the thickness, so a 1.6 material gives z = 0.8.
                z /= 2;
            }
            else
            {
                // Without material the base default is used for all three axes, not only for x and
                // y.
                base.getCenterOfProcessingVolume(out x, out y, out z);
            }
		}

		/// <summary>
		/// Uses the define functionality of the base class
		/// </summary>
		/// <returns>Type of the transform dialog</returns>
		protected override TypeOfTransformDialog defineDialogTypeBySelectedObjs()
		{
			// The override keeps the base choice of dialog type unchanged.
			return base.defineDialogTypeBySelectedObjs();
		}
	
		/// <summary>
		/// Designer part of the operation: it holds no components.
		/// </summary>
		private void InitializeComponent()
		{
		}
	}
}
