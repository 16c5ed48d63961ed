/*
 * Loads a document file into the application as a cancellable operation. startOperation reads the
 * last parameter given through SetParameter. A QuiteLoadMode supplies a file name and skips saving
 * the current document and the modal error boxes. A string supplies a file name, and an empty name
 * opens a file dialog, owned by a Control parameter if one was given. The name then passes
 * verifyDocumentFile and processReopen, after which an empty document from the new-document
 * operation is loaded, updated and verified, and only then installed and committed. Autosave files
 * are loaded under their original path and deleted afterwards.
 */
using System;
using System.Windows.Forms;
using System.IO;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Стандартный механизм загрузки документа
	/// </summary>
	public partial class OperationLoadDocument : OperationDocument, IParameterizable
	{
		#region QuiteLoadmode
		/// <summary>
		/// Тихая загрузка документов
		/// </summary>
		public partial class QuiteLoadMode
		{
			/// <summary>
			/// Конструктор
			/// </summary>
			/// <param name="theFileName"></param>
			public QuiteLoadMode(string theFileName)
			{
				// Passing this object to SetParameter makes the next start a quiet load of the
				// stored file name.
				FileName = theFileName;
			}
		}
		#endregion

		#region private
		/// <summary>
		/// Holds the loaded document only after a successful load; it is null before that and after
		/// any failed attempt.
		/// </summary>
		public IDocument Document
		{
			get
			{
				return myDocument;
			}
		}

		/// <summary>
		/// Загрузка нового Proto документа
		/// </summary>
		protected override void startOperation()
		{
			myDocument = null;

			string aFileName = string.Empty;
			// Only the newest parameter counts, so parameters set earlier are ignored here.
			object aData = myFileNameContainer.GetLastParameter();

			bool aQuiteLoadFlag = ( aData is QuiteLoadMode );

			// Quiet mode bypasses saveCurrentDocument; otherwise a refusal to save aborts before
			// any file is touched.
			if( aQuiteLoadFlag )
			{
				aFileName = ( aData as QuiteLoadMode ).FileName;
			}
			else if( saveCurrentDocument() )
			{
				if( aData is string )
				{
					aFileName = aData as string;
				}
			}
			else
			{
				Abort();
				return;
			}

			IMessageController aMessageController = UILogicController.MessageController;

			if( string.IsNullOrEmpty( aFileName ) )
			{
				FileDialogEx aDialog = new FileDialogEx();
				Control aOwner = UILogicController.MainFrame as Control;

				aDialog.InitialDirectory = DataDirectory;
				aDialog.RestoreDirectory = true;

				aDialog.IsOpenFileDialog = true;
				aDialog.Filter = FileFilter;
				aDialog.FilterIndex = 0;

				// A Control parameter leaves the file name empty, so it always leads here and
				// serves as the dialog's owner instead of the main frame.
				if( aData is Control )
				{
					aOwner = aData as Control;
				}

				bool aDialogResult = aDialog.ShowDialog( aOwner );

				if( !aDialogResult )
				{
					Abort();
					return;
				}

				aFileName = aDialog.FileName;
			}
			else if( !File.Exists( aFileName ) )
			{
				// A missing file in quiet mode only logs a warning and lets the load go on, so it
				// fails later in Load; interactive mode instead reports it, drops it from the
				// recent-files list and aborts.
				if( aQuiteLoadFlag )
				{
					aMessageController.AddMessage( MSG_TYPE.WARNING, TranslationController.format( "StringError_LoadingAttempt", this, aFileName ) );
				}
				else
				{
					string aNotFoundText = ( string )TranslationController.format( "StringFileNotFound", this, aFileName );
					CProMessageBox.ShowDialog( TranslationController.tr( "StringFileNotFoundHeader", this ), aNotFoundText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					UILogicController.OperationTracker.RemoveRecentFile( 6, aFileName, UILogicController.PreferencesController );
					UILogicController.PreferencesController.SynchronizeToTransientValues( false );
					Abort();
					return;
				}
			}

			// Passed by ref so an override may replace the name before it is used.
			if( !verifyDocumentFile( ref aFileName ) )
			{
				Abort();
				return;
			}

			// A false result means the same unmodified file is already open, so the load stops.
			if( !processReopen( aFileName, aQuiteLoadFlag ) )
			{
				Abort();
				return;
			}

			// The empty document comes from the operation registered for a new default document;
			// if that operation is absent, nothing can be loaded.
			OperationNewDocument aNewDocumentOperation = UILogicController.OperationStack.GetOperation( (int)OperationID.NewDefaultDocument ) as OperationNewDocument;

			if( aNewDocumentOperation == null )
			{
				aMessageController.AddMessage( MSG_TYPE.ERROR, TranslationController.tr( "StringAborted", this ) );
				Abort();
				return;
			}

			myDocument = aNewDocumentOperation.CreateEmptyDocument();

			// The previous data directory is kept so that an autosave load can put it back instead
			// of pointing at the autosave folder.
			string aDataDirectory = OperationDocument.DataDirectory;
			DataDirectory = ( Directory.GetParent( aFileName ) ).FullName;

			IProgressable aProgressable = UILogicController.Progressable;
			// Two steps with the first marked at once; the finally block resets the bar on every
			// exit, including exceptions.
			aProgressable.Reset( TranslationController.tr( "StringLoadingProgress", this ), 2 );
			aProgressable.SetValue( 1 );

			try
			{
				try
				{
					string aMessage = ( string )String.Empty;

					myDocument.FileName = aFileName;
					bool aLoadingResult = myDocument.Load();

					bool aIsLPSystemFormat = true;

					if( GALDELIO.Core.UI.Common.SettingsConfiguration.IsAutoSaveDocument( aFileName ) )
					{
						aIsLPSystemFormat = false;

						// If the original name contains the temporary-document marker, the
						// document gets an empty file name; otherwise it takes the original path
						// rather than the autosave file's path.
						if( !Path.GetFileName( Document.OriginalPath ).Contains( UILogicController.AutoSaveController.c_tempDocumentName ) )
						{
							myDocument.FileName = Document.OriginalPath;
						}
						else
						{
							myDocument.FileName = string.Empty;
						}

						OperationDocument.DataDirectory = aDataDirectory;

					}

					if( !aLoadingResult )
					{
						aMessage = myDocument.ErrorMessage;
					}

					// Load, update and verify run in that order, and each runs only if the
					// previous step succeeded.
					if( aLoadingResult )
					{
						aLoadingResult = updateDocument( ref aMessage );
					}

					if( aLoadingResult )
					{
						aLoadingResult = verifyLoadedDocument( ref aMessage );
					}

					if( aLoadingResult )
					{
						bool aOldProjectChanged = myDocument.IsModified();

						UILogicController.Instance.SetDocument( this );
						// The flag read before SetDocument is kept: if either reading is true, the
						// document stays marked as modified.
						myDocument.SetModified( myDocument.IsModified() ? true : aOldProjectChanged );

						string aMessageText = ( string )TranslationController.format( "StringLoadingResult", this, IOUtilities.GetShortFilePath( aFileName ) );
						aMessageController.AddMessage( MSG_TYPE.INFORMATION, aMessageText );

						// The flag is set only for the duration of raiseNewObjectsCreated, so
						// handlers can tell a fresh load from later object creation.
						GALDELIO.Core.UI.UILogicController.Instance.DocumentJustLoaded = true;
						raiseNewObjectsCreated();
						GALDELIO.Core.UI.UILogicController.Instance.DocumentJustLoaded = false;

						// Auto-saved copies are never added to the recent-files list, since the
						// file is deleted here.
						if( aIsLPSystemFormat )
						{
							UILogicController.OperationTracker.AddRecentFile( 6, aFileName, UILogicController.PreferencesController, false );
							UILogicController.PreferencesController.SynchronizeToTransientValues( true );
						}
						else
						{
							// Attributes are reset first so that a read-only autosave file can
							// still be deleted.
							File.SetAttributes( aFileName, FileAttributes.Normal );
							File.Delete( aFileName );
						}

						Commit();
					}
					else
					{
						if( !string.IsNullOrEmpty( aMessage ) )
						{
							aMessageController.AddMessage( MSG_TYPE.ERROR, aMessage );
						}
						// A failed document is disposed and the field cleared, so Document returns
						// null after an abort.
						if( myDocument != null )
						{
							myDocument.Dispose();
							GC.Collect();
							myDocument = null;
						}
						Abort();
					}
				}
				catch( System.Exception )
				{
					// Any exception from the load pipeline is reported only as a kernel loading
					// error naming the file.
					string aMessage = ( string )TranslationController.format( "StringLoadingErrorWithKernel", this, aFileName );
					aMessageController.AddMessage( MSG_TYPE.ERROR, aMessage );
					Abort();
				}
			}
			finally
			{
				aProgressable.Reset();
			}
		}

		/// <summary>
		/// Обновление документа.
		/// </summary>
		/// <param name="anErrorMessage"></param>
		/// <returns></returns>
		protected virtual bool updateDocument( ref string anErrorMessage )
		{
			if( myDocument != null )
			{
				IDocumentUpdater aUpdater = UILogicController.Instance.CreateDocumentUpdater();

				// The backup is the file name plus ".orig", e.g. plan.gal becomes plan.gal.orig;
				// an existing backup is overwritten.
				if( aUpdater.IsBackupNeeded( myDocument ) )
				{
					try
					{
						string aBackupFileName = myDocument.FileName + ".orig";
						File.Copy( myDocument.FileName, aBackupFileName, true );
						string aMessageText = ( string )TranslationController.format( "StringCreatedVersion4", this, aBackupFileName );
						UILogicController.MessageController.AddMessage( MSG_TYPE.INFORMATION, aMessageText );
					}
					catch
					{
						CProMessageBox aMessageBox = new CProMessageBox();
						aMessageBox.HeaderText = TranslationController.tr( "StringGlobalFileLoadError", this );
						aMessageBox.InfoText = TranslationController.format( "StringCanNotCreateVersion4", this, myDocument.FileName, UILogicController.Instance.GetApplicationName() );
						aMessageBox.UpdateIcon( MessageBoxIcon.Hand );
						aMessageBox.UpdateButtons( MessageBoxButtons.OKCancel );
						aMessageBox.UpdateButtonText( CProStdButton.OK, TranslationController.tr( "StringLoadError_ContinueAnyWay" ) );
						aMessageBox.UpdateButtonText( CProStdButton.Cancel, TranslationController.tr( "StringStandardCancel", this ) );

						DialogResult aDialogResult = aMessageBox.ShowDialogOn( UILogicController.MainFrame as Control );
						// Cancel stops the load and OK goes on without a backup, because OK
						// carries the continue text set above.
						if( DialogResult.Cancel == aDialogResult )
						{
							anErrorMessage = ( string )TranslationController.format( "StringCanNotCreateVersion4", this, myDocument.FileName );
							return false;
						}
					}
				}

				// Update runs whether or not a backup was made, including when the user chose to
				// continue without one.
				bool aIsProtoDocumentOk = aUpdater.Update( myDocument );

				if( !aIsProtoDocumentOk )
				{
					anErrorMessage = ( string )TranslationController.format( "StringDocumentUpdateFailed", this, myDocument.FileName );
				}

				return aIsProtoDocumentOk;
			}
			else
			{
				return false;
			}
		}

		private bool processReopen( string theFileName, bool theIsQuietMode )
		{
			// Compares with the currently open document, which is distinct from myDocument.
			IDocument aDocument = UILogicController.Document;

			if( aDocument != null )
			{
				string aPath = ( string )aDocument.FileName;

				if( !String.IsNullOrEmpty( aPath ) &&
										( aPath == theFileName ) &&
										File.Exists( theFileName )
									)
				{
					// For the same path that still exists: if it is modified, myDocument is
					// cleared, SetDocument is called and true lets the reload go on; if it is
					// unmodified, false stops the operation.
					bool aIsModified = aDocument.IsModified();

					if( aIsModified )
					{
						myDocument = null;
						UILogicController.Instance.SetDocument( this );
					}

					return aIsModified;
				}
			}

			return true;
		}

		/// <summary>
		/// Установка параметров текущей операции
		/// </summary>
		/// <param name="theParameter"></param>
		public void SetParameter( object theParameter )
		{
			// Parameters accumulate in the container, but startOperation reads only the last one.
			myFileNameContainer.AddParameter( theParameter );
		}

		/// <summary>
		/// Проверка загруженного документа
		/// </summary>
		/// <param name="theErrorMessage"></param>
		/// <returns></returns>
		protected virtual bool verifyLoadedDocument( ref string theErrorMessage )
		{
			// The default check accepts every loaded document and clears the message; overrides
			// can reject one by returning false with a message.
			theErrorMessage = string.Empty;
			return true;
		}

		protected virtual bool verifyDocumentFile( ref string theFileName )
		{
			// Rejects only a null or empty name and reports it as an error.
			bool aIsValid = !string.IsNullOrEmpty( theFileName );

			if( !aIsValid )
			{
				UILogicController.MessageController.AddMessage( MSG_TYPE.ERROR, TranslationController.tr( "StringNoFileNameGiven", this ) );
			}

			return aIsValid;
		}

		#endregion

		/// <summary>
		/// Индикация о применении операции к текущему контексту приложения
		/// </summary>
		/// <param name="theOtherOperationID"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override bool IsValid( int theOtherOperationID )
		{
			// Besides what the base accepts, operation IDs 20 and 39 are also accepted.
			return ( base.IsValid( theOtherOperationID ) ||
					theOtherOperationID == 20 ||
					theOtherOperationID == 39 );
		}
	}
}
