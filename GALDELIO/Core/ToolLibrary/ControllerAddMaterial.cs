using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Provides controller service for add / remove material operations.
	/// </summary>
	internal class ControllerAddMaterial
	{
		/// <summary>
		/// Backing delegate for MaterialChanged. It is raised only after an add, rename or remove
		/// succeeds.
		/// </summary>
		private EventHandler<MaterialChangeEventArgs> materialChanged;
		private ToolDataHandler myToolDataHandler;
		private FormAddMaterial myFormAddMaterial;

		/// <summary>
		/// Raised when the material configuration has changed.
		/// </summary>
		public event EventHandler<MaterialChangeEventArgs> MaterialChanged
		{
			add
			{
				this.materialChanged += value;
			}
			remove
			{
				this.materialChanged -= value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="ToolDataHandler"/>.
		/// </summary>
		protected ToolDataHandler DataHandler
		{
			get
			{
				return this.myToolDataHandler;
			}
			set
			{
				this.myToolDataHandler = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ControllerAddMaterial"/> class.
		/// </summary>
		/// <param name="theToolDataHandler">The <see cref="ToolDataHandler"/>.</param>
		internal ControllerAddMaterial(ToolDataHandler theToolDataHandler)
		{
			this.DataHandler = theToolDataHandler;
		}

		/// <summary>
		/// Calculates list of all NOT available materials.
		/// </summary>
		/// <returns>List wity materials missing in actually selected Machine + Tool + Surface - combination.</returns>
		public List<Material> GetNotAvailableMaterials()
		{
			// Sort() uses Comparer<Material>.Default. If Material does not implement IComparable,
			// List.Sort throws InvalidOperationException.
			List<Material> list = this.myToolDataHandler.GetNotAvailableMaterials().ToList<Material>();
			list.Sort();
			return list;
		}

		/// <summary>
		/// Calculates list of all available materials.
		/// </summary>
		/// <returns>List wity materials present in actually selected Machine + Tool + Surface - combination.</returns>
		public List<Material> GetAvailableMaterials()
		{
			List<Material> list = this.myToolDataHandler.GetAvailableMaterials().ToList<Material>();
			list.Sort();
			return list;
		}

		/// <summary>
		/// Copies all valid tools and tool tasks with matching <paramref name="theBaseMaterial"/> into <paramref name="theTargetMaterial"/>.
		/// </summary>
		/// <param name="theBaseMaterial">The base material.</param>
		/// <param name="theTargetMaterial">Target material.</param>
		/// <returns>True on success.</returns>
		public bool CopyToolTasks(Material theBaseMaterial, Material theTargetMaterial)
		{
			return this.myToolDataHandler.CopyToolTasks(theBaseMaterial, theTargetMaterial);
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="theParentWindow">The parent window.</param>
		public void ShowDialog(Form theParentWindow)
		{
			// The form is created and subscribed to only once and then reused. Subscribing on
			// every call would run each handler once per earlier ShowDialog call.
			if (this.myFormAddMaterial == null)
			{
				this.myFormAddMaterial = new FormAddMaterial();
				this.myFormAddMaterial.AddMaterialRequested += new EventHandler<FormAddMaterial.EventStatusArgs>(this.onFormAddMaterialRequested);
				this.myFormAddMaterial.RenameMaterialRequested += new EventHandler<FormAddMaterial.EventStatusArgs>(this.onFormRenameMaterialRequested);
				this.myFormAddMaterial.RemoveMaterialRequested += new EventHandler<FormAddMaterial.EventStatusArgs>(this.onFormRemoveMaterialRequested);
			}
			// The list is reloaded on every show, since materials may have changed while the
			// dialog was closed.
			this.myFormAddMaterial.AvailableMaterials = this.GetAvailableMaterials();
			this.myFormAddMaterial.ShowDialog(theParentWindow);
		}

		/// <summary>
		/// Event callback for a FormAddMaterial.RemoveMaterialRequested event.
		/// </summary>
		/// <param name="sender">The <c>FormAddMaterial</c> object that raised the event notification.</param>
		/// <param name="e">The event notification argument.</param>
		private void onFormRemoveMaterialRequested(object sender, FormAddMaterial.EventStatusArgs e)
		{
			// The handlers read their input from the form, so they do nothing until ShowDialog has
			// created it.
			if (this.myFormAddMaterial == null)
			{
				return;
			}
			var local_material = this.myFormAddMaterial.SelectedMaterialToEdit;
			// Short-circuit order matters: an invalid material is never passed to RemoveMaterial.
			// Both an invalid selection and a failed removal show the same error and reject the
			// request.
			if (!Material.IsValid(local_material) || !this.DataHandler.RemoveMaterial(local_material))
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Unable to remove material...", this), TranslationController.tr("CProLaserApp", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
			}
			else
			{
				// The dialog's list is refreshed before subscribers are notified, so the form no
				// longer offers the removed material.
				this.myFormAddMaterial.AvailableMaterials = this.GetAvailableMaterials();
				// With no subscribers the delegate is null, so it is checked before it is invoked.
				if (this.materialChanged != null)
				{
					this.materialChanged(this, new MaterialChangeEventArgs(MaterialChangeEventArgs.MaterialChangeType.MaterialRemoved, local_material));
				}
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Accepted;
			}
		}

		/// <summary>
		/// Event callback for a FormAddMaterial.RenameMaterialRequested event.
		/// </summary>
		/// <param name="sender">The <c>FormAddMaterial</c> object that raised the event notification.</param>
		/// <param name="e">The event notification argument.</param>
		private void onFormRenameMaterialRequested(object sender, FormAddMaterial.EventStatusArgs e)
		{
			if (this.myFormAddMaterial == null)
			{
				return;
			}
			var local_material = this.myFormAddMaterial.SelectedMaterialToEdit;
			if (!Material.IsValid(local_material))
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Unable to rename material. It's not editable...", this), TranslationController.tr("CProLaserApp", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
				return;
			}
			string input = CProTextBoxDialog.GetInputString(TranslationController.tr("New material name", this), TranslationController.tr("Rename material", this), local_material.Name, false, this.myFormAddMaterial, false);
			if (input == null)
			{
				// A null result means the input dialog was cancelled. It returns quietly with no
				// error and leaves e.Status unchanged.
				return;
			}
			var enumerator = this.myToolDataHandler.GetFilteredMaterials(new MaterialFilter(FilterOption.NotDefined, FilterOption.NotDefined)).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var material_item = enumerator.Current;
					// The comparison is exact and case-sensitive, so "Steel" and "steel" count as
					// different names. Entering the material's current name matches the material
					// itself and is rejected.
					if (material_item.Name == input)
					{
						CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Material name already exists on machine.", this), TranslationController.tr("Rename material", this));
						e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
						return;
					}
				}
			}
			finally
			{
				// The enumerator is disposed in finally because the loop can return early on a
				// duplicate, the same as foreach would do.
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			// The name is assigned before RenameMaterial so the data handler sees the new name.
			local_material.Name = input;
			if (!this.myToolDataHandler.RenameMaterial(local_material, true))
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Unable to rename material...", this), TranslationController.tr("CProLaserApp", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
				return;
			}
			this.myFormAddMaterial.AvailableMaterials = this.GetAvailableMaterials();
			if (this.materialChanged != null)
			{
				this.materialChanged(this, new MaterialChangeEventArgs(MaterialChangeEventArgs.MaterialChangeType.MaterialRenamed, local_material));
			}
			e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Accepted;
		}

		/// <summary>
		/// Event callback for a FormAddMaterial.AddMaterialRequested event.
		/// </summary>
		/// <param name="sender">The <c>FormAddMaterial</c> object that raised the event notification.</param>
		/// <param name="e">The event notification argument.</param>
		private void onFormAddMaterialRequested(object sender, FormAddMaterial.EventStatusArgs e)
		{
			if (this.myFormAddMaterial == null)
			{
				return;
			}
			string name = this.myFormAddMaterial.MaterialName;
			// Only null and "" are rejected here. A name of only spaces passes this check.
			if (string.IsNullOrEmpty(name))
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Material name must not be empty.", this), TranslationController.tr("Add new material", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
				return;
			}
			// An existing material with the same name rejects the request before anything is
			// created.
			var enumerator = this.DataHandler.GetFilteredMaterials(new MaterialFilter(FilterOption.NotDefined, FilterOption.NotDefined)).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var material_item = enumerator.Current;
					if (material_item.Name == name)
					{
						CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Material name already exists on machine.", this), TranslationController.tr("Add new material", this));
						e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
						return;
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			Material baseMaterial = this.myFormAddMaterial.BaseMaterial;
			if (this.myFormAddMaterial.CopyToolParametersChecked && baseMaterial == null)
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("No base material selected.", this), TranslationController.tr("Add new material", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
				return;
			}
			Material material2 = this.DataHandler.AddNewMaterial(name);
			if (!Material.IsValid(material2) || ((baseMaterial != null) && !this.CopyToolTasks(baseMaterial, material2)))
			{
				CProMessageBox.ShowErrorOn(this.myFormAddMaterial, TranslationController.tr("Unable to add material...", this), TranslationController.tr("Add new material", this));
				e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Rejected;
				return;
			}
			this.myFormAddMaterial.AvailableMaterials = this.GetAvailableMaterials();
			if (this.materialChanged != null)
			{
				this.materialChanged(this, new MaterialChangeEventArgs(MaterialChangeEventArgs.MaterialChangeType.MaterialAdded, material2));
			}
			e.Status = FormAddMaterial.EventStatusArgs.EventStatus.Accepted;
		}

		/// <summary>
		/// Gets value indicating whether the material copy operation is in valid state.
		/// </summary>
		public bool IsMaterialCopyOk
		{
			get
			{
				return (this.myFormAddMaterial.BaseMaterial != null);
			}
		}
	}
}
