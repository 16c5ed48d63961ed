using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Laser;
using NorbeMex;

namespace Laser
{
	/// <summary>
	/// ParamStorage manägt das P
	/// arameter speichern der gesamten Applikation.
	/// <para> Wahl der Speicherstrategie XML </para>
	/// </summary>
	public class ParamStorage : IDisposable
	{
		#region Member variables, public

		#endregion

		#region Member variables, protected

		#endregion

		#region Member variables, private

		/// <summary>
		/// Boxed once here and never reassigned, so every Monitor call locks the same object;
		/// assigning it again would box a new object. The lock belongs to this instance only, so
		/// other instances on the same file do not share it.
		/// </summary>
		private System.ValueType m_lock;
		private String m_strRoot;
		private PersistStrategy m_persistXml;

		#endregion

		#region Constructors/Destructors

		/// <summary>
		/// Legt eine Tabelle für Parameter mit dem gegebenen Root-Element des XML-Dokuments an.
		/// strFileName = Dateiname
		/// strSectionBase = Sektion des Dokuments
		/// strKey = Schlüssel
		/// strRoot = XML Root-Element
		/// </summary>
		public ParamStorage(string strFileName, string strSectionBase, string strKey, string strRoot)
		{
			// Sperrobjekt für den synchronisierten Zugriff anlegen:
			m_lock = IntPtr.Zero;

			// Unterstringdokument im Root anlegen:
			string strXmlSection = String.Format("{0}{1}", strSectionBase, strKey);

			// Herstellen der gewünschten Persist-Strategie, XML:
			m_persistXml = new XmlPersistStrategy(strFileName, strXmlSection, strRoot);
		}

		#endregion


		#region Methods

		/// <summary>
		/// Speichern eines Parameters unter gegebener Strategie.
		/// </summary>
		/// <param name="pParam">Das Speicherobjekt, welches archiviert werden soll</param>
		/// @param strKey will be ignored
		private void SaveParam( PMCheckPoints pParam, string strKey, PersistStrategy strat )
		{
			// Dieses Objekt wird später durch die Lebenszeitbegrenzung des Scopes gelöscht,
			// egal wie das Scoping verlassen wird:
			using( PersistParam param = new PersistParam( strKey, strat ) ) {
				// Parameter im Document archivieren:
				if ( param.Write( pParam ) == false ) {
					// Ein Fehler ist beim Schreiben der Datei aufgetreten:
					string strMsg = String.Format( "CPersistXML: Could not write parameter {0}, maybe file is write protected", strKey );
					// This is reached only after XmlPersistStrategy.Save has already shown its own
					// message box.
					throw new System.IO.FileNotFoundException( strMsg );
				}
			}
		} // END

		/// <summary>
		/// Laden eines Parameters unter gegebener Strategie.
		/// </summary>
		/// <param name="strKey">Der Schlüssel, welcher den Parameter in Tabelle kennzeichnet</param>
		/// <returns>Speicherobjekt geladen für pPMCP oder null wenn Tabelle leer oder Parameterkey nicht gefunden</returns>
		private PMCheckPoints LoadParam( string strKey, PersistStrategy strat, ref bool ret )
		{
			PMCheckPoints pReturnVal;

			// Dieses Objekt wird später durch die Lebenszeitbegrenzung des Scopes gelöscht,
			// egal wie das Scoping verlassen wird:
			using( PersistParam param = new PersistParam( strKey, strat ) ) {
				// Parameter aus Document lesen:
				pReturnVal = param.Read( ref ret );
			}
			return pReturnVal;
		} // END


		#region Public methods

		/// <summary>
		/// Aufruf zum Speichern der Daten innerhalb des konfigurierten XML-Document.
		/// Dateizugriff wird durch Verwendung eines Locks synchronisiert.
		/// </summary>
		/// <param name="pT">Zu speichernde Daten</param>
		public void Save( PMCheckPoints pT )
		{
			// The lock covers the whole load, modify and write of the file. Monitor is reentrant
			// on the same thread.
			Lock();
			try {
				// The key is never used to find data: the XML strategy writes to the section named in
				// the constructor, so "dummy" only fills the parameter.
				SaveParam( pT, "dummy", m_persistXml );
			}
			finally {
				Unlock();
			}
		} // End of Save

		/// <summary>
		/// Aufruf zum Laden der letzten gespeicherten Daten aus dem konfigurierten XML-Document.
		/// Dateizugriff wird durch Verwendung eines Locks synchronisiert.
		/// </summary>
		/// <returns>Gibt die geladenen Daten zurück, oder null wenn nichts gefunden wurde</returns>
		public PMCheckPoints Load()
		{
			PMCheckPoints pStructCheckPoints = null;

			Lock();	// Zugriff auf gemeinsame Datenstruktur sperren
			try {
				// Daten laden:
				bool bRet = false;
				// bRet is discarded here. A null result is the only sign that nothing was loaded.
				pStructCheckPoints = LoadParam( "dummy", m_persistXml, ref bRet );
			}
			finally {
				Unlock();
			}

			// Gewünschte Daten zurückgeben:
			return pStructCheckPoints;
		} // End of Load

		#endregion

		/// <summary>
		/// Each Lock must be paired with exactly one Unlock on the same thread, or Monitor.Exit
		/// throws SynchronizationLockException.
		/// </summary>
		private void Lock()
		{
			System.Threading.Monitor.Enter( m_lock );
		}

		private void Unlock()
		{
			System.Threading.Monitor.Exit( m_lock );
		}

		#endregion

		#region helper routines

		#region IDisposable

		#region Destructor|Constructor

		#endregion

		#region private dispose-helpers

		private void FinalizeResources()
		{
		}

		private void ClearManagedResources()
		{
			FinalizeResources();
		}
		#endregion

		#region protected dispose-members

		/// <summary>
		/// Funktion zum Aufräumen der Ressourcen der Klasse laut Implementierungsrichtlinien
		/// Zeigt an, ob vom Garbage Collector oder vom Programmierer aufgräumt wird
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose( bool disposing )
		{
			if ( disposing == true ) {
				ClearManagedResources();
			}
			else {
				FinalizeResources();
			} // END IF
		}
		#endregion

		#region Overrides|Interface members

		/// <summary>
		/// Pflichtfunktion, die anderen Instanzen erlaubt die IDisposable-Implementierung zu nutzen
		/// </summary>
		public void Dispose()
		{
			// true übergeben, weil der User dispose aufruft
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		#endregion

		#endregion

		#endregion 
	}
}

// **********************************************************************
// Strategy based classes for persistance:
// **********************************************************************

namespace Laser
{
	/// <summary>
	/// Basisklasse für Persist-Strategien
	/// </summary>
	internal abstract class PersistStrategy : ILPKFPersistStrat
	{
		#region Method to implement in subclasses

		public abstract PMCheckPoints Load( string strKey, ref bool ret );

		public abstract bool Save( string strKey, PMCheckPoints pData );

		#endregion Method to implement in subclasses

		/// <summary>
		/// The base keeps the file name and section, which the XML strategy reads as m_strFileName
		/// and m_strSection.
		/// </summary>
		public PersistStrategy( string strFileName, string strSection ) : base( strFileName, strSection )
		{
		}

		#region helper routines

		#region IDisposable

		#region Destructor|Constructor

		#endregion

		#region private dispose-helpers

		void FinalizeResources()
		{
		}

		void ClearManagedResources()
		{
			FinalizeResources();
		}
		#endregion

		#region protected dispose-members

		/// <summary>
		/// Funktion zum Aufräumen der Ressourcen der Klasse laut Implementierungsrichtlinien
		/// Zeigt an, ob vom Garbage Collector oder vom Programmierer aufgräumt wird
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing == true ) {
				try {
					ClearManagedResources();
				}
				finally {
					base.Dispose( true );
				}
			}
			else {
				try {
					FinalizeResources();
				}
				finally {
					base.Dispose( false );
				}
			} // END IF
		}
		#endregion

		#region Overrides|Interface members
		#endregion

		#endregion

		#endregion
	} // END class PersistStrategy

	/// <summary>
	/// Methoden für XML-Speichern und Lesen
	/// </summary>
	internal class XmlPersistStrategy : PersistStrategy
	{
		private String m_strXmlRoot;

		public XmlPersistStrategy( string strFileName, string strSection, string strXmlRoot ) : base( strFileName, strSection )
		{
			bool bCreated = false;
			try {
				// string.Copy throws on a null root name. In that case the finally block disposes
				// the base before the exception leaves the constructor.
				this.m_strXmlRoot = string.Copy( strXmlRoot );
				bCreated = true;
			}
			finally {
				if ( !bCreated ) {
					base.Dispose( true );
				} // END IF
			}
		}

		#region Persist methodes
		
		/// <summary>
		/// Aufruf zum Speichern der Daten für den als Parameter gegebenen Schlüssel innerhalb des konfigurierten XML-Document.
		/// <param name="pData">Zu speichernde Daten</param>
		/// </summary>
		public override bool Save( string strKey, PMCheckPoints pData )
		{
			// Zielknoten zum Speichern der Daten
			XmlNode xmlTo = null;

			// Argument des Zugriffsobjektes
			XmlDocument cxmlDoc = new XmlDocument();
			XmlNode xmlRoot;

			// Zählervariable für Knotenabsuche
			int nCounter = 0;
			XmlNode xmlOldSection;

			// Knotenliste des Root-Elementes zum Absuchen des Zielknotens
			XmlNodeList cxmlNodeList;

			// Objekte zum Schreiben des Documentes:
			XmlWriter cxmlTxtWriter = null;	// Dokument
			TextWriter cTextWrt	= null;				
			XmlWriterSettings cXmlWrt = null;	// Einstellungen für Dokumentinhalt

			// Zwischendokument indem das Serialisierte Objekt gehalten wird:
			XmlDocument cxmlTmpDoc;
			StringWriter swStrWrt = null;					

			// Objekte zum Serialisieren, entserialisieren:
			System.Xml.Serialization.XmlSerializer ser = null;		// Serialisierer

			try {
				// Document intialisieren:
				nCounter = 0;
				cxmlDoc = new XmlDocument();

				// Die Datei auf lese/schreiben umstellen falls sie schreibgeschützt ist: (fail-save)
				if ( System.IO.File.Exists( this.m_strFileName ) ) {
					// Resets all file attributes, not only read-only, so the StreamWriter below
					// can overwrite the file.
					System.IO.File.SetAttributes( this.m_strFileName, System.IO.FileAttributes.Normal );
				}

				// Dokument laden falls es schon vorhanden ist:

				//Laden des geforderten Document-Kontextes:                
				XmlTextReader dr = new XmlTextReader( m_strFileName );
				// Whitespace is dropped on reading because the writer below indents again with
				// tabs. Without this, blank text would build up with each save.
				dr.WhitespaceHandling = WhitespaceHandling.None;
				// With no resolver, external DTDs and entities are not fetched while loading.
				dr.XmlResolver = null;
				// For a missing file the document stays empty, and the root is created in the else
				// branch below.
				if ( System.IO.File.Exists( this.m_strFileName ) ) {
					// Document aus Datei laden:
					cxmlDoc.Load( dr );
				}
				dr.Close();

				//Hole den gültigen Datenknoten zum Speichern der Daten:
				xmlRoot = null;
				bool rootdocinsert = true;

				// Hole den Root-Knoten aus der Datei bzw., wenn nicht vorhanden, aus dem Speicher
				xmlRoot = cxmlDoc.DocumentElement;

				// xmlRoot ist nulltherm wenn noch keine Daten vorhanden:
				if ( xmlRoot != null ) {
					// Wenn die Notifikationsnummern nicht paassen, dann den Xml-Mem löschen und von vorne anfangen:
					rootdocinsert = false;
					// If the root name differs, the whole document is discarded, including the
					// other sections and the XML declaration, and only the new root with this
					// section is written.
					if ( String.Compare( xmlRoot.Name, m_strXmlRoot ) != 0 ) {
						cxmlDoc.RemoveAll();
						xmlRoot = cxmlDoc.CreateNode( XmlNodeType.Element, this.m_strXmlRoot, "" );
						rootdocinsert = true;
					} // END IF
				}
				else {
					//Wenn der Xml-Mem root noch null ist (Document ist frisch erzeugt):
					//Erzeugen des leeren Datenrootknotens:
					xmlRoot = cxmlDoc.CreateNode( XmlNodeType.Element, this.m_strXmlRoot, "" );
				}

				//Alle Datenknoten auf das gegebene XML-Element durchsuchen:
				cxmlNodeList = xmlRoot.ChildNodes;
				if ( cxmlNodeList.Count != 0 ) {

					xmlOldSection = null;

					// The loop keeps the last child with the section name, so only that one is
					// removed; earlier duplicates stay in the document.
					for ( nCounter = 0; nCounter < cxmlNodeList.Count; nCounter++ ) {

						//Wenn der zu untersuchende Datenknoten im Document gefunden wurde:
						if ( String.Compare( cxmlNodeList[ nCounter ].Name, m_strSection ) == 0 ) {
							xmlOldSection = cxmlNodeList[ nCounter ];
						} //END IF
					} //END FOR

					//Wenn der Knoten schon vorhanden war, dann Knoten entfernen um den Zielknoten zu ersetzen:
					if ( xmlOldSection != null ) {
						xmlRoot.RemoveChild( xmlOldSection );
					} //END IF
				} //END IF
				
				//Wir erzuegen einen neuen Knoten unter gegebener Kennung:
				XmlNode xmlSection = cxmlDoc.CreateNode( XmlNodeType.Element, m_strSection, "" );

				//Zielknoten für Datenspeicherung gefunden, nun Daten serialisieren:
				xmlTo = xmlSection;

				swStrWrt = new StringWriter();

				//Objekt serialisieren
				ser = new System.Xml.Serialization.XmlSerializer( typeof(PMCheckPoints) );
				ser.Serialize( swStrWrt, pData );
				// The serialized text is parsed into its own document because a node from one
				// XmlDocument must be imported before it can be appended to another.
				// DocumentElement leaves out the serializer's XML declaration.
				cxmlTmpDoc = new XmlDocument();	// Work-Around, Neues XMLDocument 
				cxmlTmpDoc.InnerXml = swStrWrt.GetStringBuilder().ToString();
				XmlNode xmlTmpNode = cxmlDoc.ImportNode( cxmlTmpDoc.DocumentElement, true );
				xmlSection.AppendChild( xmlTmpNode );

				//	Den ersten Parameter als Speichermedium übernehmen
				xmlTo = xmlSection;

				//Den Zielknoten ins Document inserten:
				xmlRoot.AppendChild( xmlTo );
				// An existing root is already attached to the document. Only a newly created root
				// is appended here, because a document holds one root element.
				if ( rootdocinsert == true )
					cxmlDoc.AppendChild( xmlRoot );

				//Das gesamte Dokument schreiben:
				cXmlWrt = new XmlWriterSettings();	// XmlWriter Einstellungen für Dokumentaufbau
				cXmlWrt.Indent = true;				// Erlaubt das Einrücken der Kindelemente
				cXmlWrt.IndentChars = "\t";			// Zeichen die zum Einrücken benutzt werden
				// With append false the file is truncated as soon as it is opened here. This
				// happens after the data is serialized and the document is built.
				cTextWrt = new StreamWriter( m_strFileName, false );
				cxmlTxtWriter = XmlWriter.Create( cTextWrt, cXmlWrt );
				cxmlDoc.WriteTo( cxmlTxtWriter );
				// The XmlWriter is closed first so its buffer is flushed into the StreamWriter
				// before the file is closed.
				cxmlTxtWriter.Close();
				cTextWrt.Close();
			}
			catch( Exception exc ) {
				// Every failure ends here after a message box and returns false. SaveParam then
				// turns that false into a FileNotFoundException, whatever the cause was.
				MessageBox.Show( exc.Message );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Aufruf zum Laden der letzten gespeicherten Daten für den als Parameter gegebenen Schlüssel aus dem konfigurierten XML-Document.
		/// </summary>
		/// <returns>Gibt die geladenen Daten zurück, oder null wenn nichts gefunden wurde</returns>
		public override PMCheckPoints Load( string strKey, ref bool ret )
		{
			PMCheckPoints pReturnVal = null;

			// Ausgabewert des Unterknotens:
			XmlNode xmlRoot;

			// Öffnen des Documents zum Zugriff auf den Knoten:
			XmlDocument xmlDoc = null;
			//Laden des geforderten Document-Kontextes:                
			XmlTextReader dr = null;

			// Zugriffsobjekte zum Serialisieren, entserialisieren:
			System.Xml.Serialization.XmlSerializer ser = null;

			// ret becomes true only when the section exists and was deserialized. The result is
			// null for a missing file, an empty or foreign root, a missing section, or a failed
			// deserialization.
			ret = false;
			pReturnVal = null;

			if ( System.IO.File.Exists( m_strFileName ) ) {
				//Laden des geforderten Document-Kontextes:                
				xmlDoc = new XmlDocument();
				// The xmlDoc.Load below has no catch, so a parse error in the file
				// propagates to the caller instead of producing a message box.
				dr = new XmlTextReader( this.m_strFileName );
				dr.WhitespaceHandling = WhitespaceHandling.None;
				dr.XmlResolver = null;
				try {
					// Document aus Datei laden:
					xmlDoc.Load( dr );
				}
				finally {
					dr.Close();
				}

				// Den gezielten Knoten lokalisieren:
				xmlRoot = xmlDoc.DocumentElement;
				if ( xmlRoot != null ) {
					// Paasst die Document-Notification überein?
					if ( String.Compare( xmlRoot.Name, m_strXmlRoot ) != 0 ) {
						// kein passender Knoten, XML-Document closen und null liefern:
						xmlDoc = null;
						return pReturnVal;
					}
					else {
						// Stimmt die Notification-Nummer, dann Parameter aus dem XML-Document lesen:
						try {
							ser = new System.Xml.Serialization.XmlSerializer( typeof(PMCheckPoints) );

							// Unknown nodes or attributes each show a message box, and
							// deserialization continues without them.
							ser.UnknownNode += new XmlNodeEventHandler( this.UnkownXmlNodeHandler );
							ser.UnknownAttribute += new XmlAttributeEventHandler( this.UnkownXmlAttributeHandler );

							XmlNode especialXmlNode;
							// The indexer returns the first child element with the section name.
							// Its inner XML is the single PMCheckPoints element that Save placed
							// there.
							especialXmlNode = xmlRoot[ m_strSection ];
							if ( especialXmlNode != null ) {
                                                                StringReader strrdr = new StringReader(especialXmlNode.InnerXml);
                                                                pReturnVal = (PMCheckPoints)ser.Deserialize(strrdr);

								// Serialisierung fertig:
								ret = true;
							}
						}
						catch( Exception exc ) {
							MessageBox.Show( exc.Message );
							return pReturnVal;
						}
					} // END IF
				}
			}

			// Zurückmelden des Ergebnisses
			return pReturnVal;
		}

		#endregion

		#region XML Serialisier helper

		/// <summary>Receive a notification for unknown node in the serialization</summary>
		protected void UnkownXmlNodeHandler( object sender, XmlNodeEventArgs args )
		{
			string strMsg = String.Format( "CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition );
			MessageBox.Show( strMsg );
		}
        /// <summary>Receiver a notification for unkown attribute in the serialization</summary>
        protected void UnkownXmlAttributeHandler( object sender, XmlAttributeEventArgs args )
        {
			string strMsg = String.Format( "CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition );
			MessageBox.Show( strMsg );
        }
        #endregion

		#region helper routines

		#region IDisposable

		#region Destructor|Constructor

		#endregion

		#region private dispose-helpers

		void ClearManagedResources()
		{
		}
		#endregion

		#region protected dispose-members

		/// <summary>
		/// Funktion zum Aufräumen der Ressourcen der Klasse laut Implementierungsrichtlinien
		/// Zeigt an, ob vom Garbage Collector oder vom Programmierer aufgräumt wird
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing == true ) {
				try {
					ClearManagedResources();
				}
				finally {
					base.Dispose( true );
				}
			}
			else {
				base.Dispose( false );
			}
		}
		#endregion

		#region Overrides|Interface members
		#endregion

		#endregion

		#endregion
	} // END class XmlPersistStrategy

	/// <summary>
	/// PersistParam kapselt die Arbeit des Speichern von Parametern.
	/// Sie verlässt sich auf ein passendes Backendobjekt
	/// <para> PersistStrategy </para>
	/// </summary>
	internal class PersistParam : ILPKFPersistParam
	{
		/// <summary>
		/// Protected Membervariablen
		/// </summary>
		protected PersistStrategy m_pPersist;

		/// <summary>
		/// Konstruktor der PersistParam-Dekorator-Klasse
		/// </summary>
		/// <param name="strKeyName">Schlüssel</param>
		/// <param name="pPersist">Persist-Strategieklasse</param>
		public PersistParam( string strKeyName, PersistStrategy pPersist ) : base( strKeyName )
		{
			bool bCreated = false;
			try {
				// The strategy is shared, not owned. It is stored without a copy, and the same
				// instance is passed again on every call.
				m_pPersist = pPersist;
				bCreated = true;
			}
			finally {
				if ( bCreated == false )
					base.Dispose( true );
			}
		}

		/// <summary>
		/// Schreibmethode des Persistances.
		/// </summary>
        /// <param name="val">Überschriebenes Element</param>
		/// <returns>Gibt an, ob das Schreiben geklappt hat</returns>
		public virtual bool Write( PMCheckPoints val )
		{
			// The key passed here is the one given to the constructor. The XML strategy ignores
			// it.
			bool status = m_pPersist.Save( m_strKeyName, val );
			return status;
		}

		/// <summary>
		/// Lesemethode des Persistances.
		/// <para>Lese den mit einem Schlüssel verbundenen Record, null wenn Schlüssel nicht vorhanden</para>
		/// </summary>
		/// <param name="ret">returns true if key and parameter is availible</param>
		/// <returns>Gibt die geladenen Daten zurück, null wenn sie nicht vorhanden sind</returns>
		public virtual PMCheckPoints Read( ref bool ret )
		{
			PMCheckPoints structStatus = m_pPersist.Load( m_strKeyName, ref ret );
			return structStatus;
		}

		// **********************************************************************

		#region helper routines

		#region IDisposable

		#region Destructor|Constructor

		#endregion

		#region private dispose-helpers

		void FinalizeResources()
		{
		}

		void ClearManagedResources()
		{
			FinalizeResources();
		}
		#endregion

		#region protected dispose-members

		/// <summary>
		/// Funktion zum Aufräumen der Ressourcen der Klasse laut Implementierungsrichtlinien
		/// Zeigt an, ob vom Garbage Collector oder vom Programmierer aufgräumt wird
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing == true ) {
				try {
					ClearManagedResources();
				}
				finally {
					base.Dispose( true );
				}
			}
			else {
				try {
					FinalizeResources();
				}
				finally {
					base.Dispose( false );
				}
			}
		}
		#endregion

		#region Overrides|Interface members
		#endregion

		#endregion

		#endregion
	} // END class PersistParam

} // END namespace Laser
