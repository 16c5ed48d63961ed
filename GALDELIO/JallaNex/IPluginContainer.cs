using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

namespace JallaNex
{
    /// <summary>
    /// IImagingPluginContainer
    /// 
    /// Interface für allgemeine Plugin-Container.
    /// Wird für die Plugincontainer für die Bildverarbeitung verwendet.
    /// 
    /// Das Interface hat minimale Methoden, somit lassen sich diverse verwenden.
    /// 
    /// </summary>
    /// <typeparam name="Plugin">Interface der darin gehaltenen Imaging Plugins</typeparam>
    public interface IPluginContainer<Plugin>
    {
        /// <summary>
        /// Plugins anhand ihres Namens zugreifbar machen.
        /// </summary>
        /// <param name="Name">Name des verwendeten ImagingPlugins</param>
		    Plugin this[string Name]
		    {
			    // Read-only lookup; plugins are added only through AddPlugin so name and plugin
			    // stay paired.
			    get;
		    }

        /// <summary>
        /// Gibt die Namen der enthaltenen Plugins zurück.
        /// </summary>
        System.Collections.Generic.ICollection<String> Names { get; }

        /// <summary>
        /// Fügt ein neues Plugin im Container hinzu.
        /// </summary>
        /// <param name="Name">Name des Plugins (Key)</param>
        /// <param name="I">Plugin um eingefügt zu werden</param>
        /// <returns>False falls die Operation fehlschlägt</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddPlugin(String Name, Plugin I);

        /// <summary>
        /// Löscht das Plugin mit dem angegebenen Verweis aus dem Container.
        /// INHALT WIRD NICHT GELÖSCHT, nur Pointer auf die Objekte!
        /// </summary>
        /// <param name="Name">Identifikationsstring</param>
        Plugin RemovePlugin(String Name);

        /// <summary>
        /// Entfernt alle Elemente aus dem Container (Containerobjekt und alle Plugins).
        /// </summary>
        void RemoveAllPlugins();

        /// <summary>
        /// Enthält die Anzahl der im container befindlichen Einträge (OHNE genauere Unterteilung welcher ImagingPlugintyp)
        /// </summary>
        UInt32 Count { get; }

    }

    /// <summary>
    /// Plugin-Container, der mit Interfaces umgehen kann. (Genereller Container, der mit einem beliebigen Interface gefüllt werden kann)
    /// </summary>
    /// <typeparam name="Plugin"></typeparam>
    [DefaultMember("Item")]
    public interface IPluginInterfaceContainer<Plugin> : IPluginContainer<Plugin> where Plugin: IImagingPlugin
    {
	    /// <summary>
	    /// Gibt das Interface mit dem angegebenen Bildkanalnamen zurück. Der Bildkanalname wird von der Methode in einen passenden Interfacenamen
	    /// (Klassennamen) umgewandelt und entsprechend bearbeitet.
	    /// 
	    /// Dabei wird über Delphi eine Objektzuweisung durchgeführt. Per Delphi wird per DInterface-Polymorphie ein Cast auf das gewünschte
	    /// Interface hergestellt.
	    /// 
	    /// Der Name des gewünschten Interfaces wird also aus dem Imaging-Plugin herausgelesen, ein entsprechender DInterface geladen und
	    /// dann per Polymorphiedurchgang zurückgegeben. Bei diesem Aufruf tritt kein Fehler auf!
	    /// </summary>
	    Interface GetInterface<Interface>(String Name);
        /// <summary>
        /// Non-generic form for callers that know the interface type only at runtime; the result
        /// must be cast by the caller.
        /// </summary>
        object GetInterface(String Name, Type Interface);
    }
}
