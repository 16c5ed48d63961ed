/*
 * Loads plugin objects by assembly path and type name. BeamInitXml reads named elements of the
 * plugin configuration as GALDELIOLaserPluginInitParam, and the two factories create a laser or a
 * power sensor through reflection. Each factory builds a file URI from the full path, loads the
 * assembly, looks up the type and invokes its parameterless constructor, throwing when the type or
 * the constructor is missing.
 */
using System;
using System.IO;
using System.Reflection;
using Infrastructure;
using Laser;

public class BeamInitXml : PluginConfigurationXML<Laser.ILaserManager>, Infrastructure.IInitDataReader
{
  public BeamInitXml() {}

  public virtual object Read(string strElem)
  {
    object result = null;
    // Each element named by strElem is read as a GALDELIOLaserPluginInitParam.
    result = GetElement<Laser.GALDELIOLaserPluginInitParam>(strElem);
    return result;
  }
}

internal class PluginLaserIOFactory
{
  public virtual ILaserIO CreateObject(string assembly, string Typename)
  {
    AssemblyName assemblyName = null;
    ConstructorInfo constructor = null;
    Type type = null;
    object instance = null;
    Assembly pluginAssembly = null;
    assemblyName = new AssemblyName();
    // FileInfo resolves a relative path against the current directory before it is turned into a
    // file URI.
    assemblyName.CodeBase = "file:///" + new FileInfo(assembly).FullName;
    pluginAssembly = Assembly.Load(assemblyName);
    // Assembly.GetType returns null for an unknown name rather than throwing, and the check below
    // turns that into an exception that names the type and the assembly.
    type = pluginAssembly.GetType(Typename);
    if (null == type)
    {
      throw new Exception(string.Format("The plugin type {0} was not found in assembly {1}", Typename, assemblyName.CodeBase));
    }
    constructor = type.GetConstructor(Type.EmptyTypes);
    if (null == constructor)
    {
      throw new Exception(string.Format("The type {0} does not have  a parameterless constructor and can thus not be loaded as a plugin", Typename));
    }
    instance = constructor.Invoke(null);
    // The as cast gives null when the created object does not implement ILaserIO, so in that case
    // the caller gets null rather than an exception.
    return instance as ILaserIO;
  }

  public PluginLaserIOFactory() {}
}

internal class PluginPowerSensorFactory
{
  public virtual IPowerSensorIO CreateObject(string assembly, string Typename)
  {
    AssemblyName assemblyName = null;
    ConstructorInfo constructor = null;
    Type type = null;
    object instance = null;
    Assembly pluginAssembly = null;
    assemblyName = new AssemblyName();
    assemblyName.CodeBase = "file:///" + new FileInfo(assembly).FullName;
    pluginAssembly = Assembly.Load(assemblyName);
    type = pluginAssembly.GetType(Typename);
    if (null == type)
    {
      throw new Exception(string.Format("The plugin type {0} was not found in assembly {1}", Typename, assemblyName.CodeBase));
    }
    constructor = type.GetConstructor(Type.EmptyTypes);
    if (null == constructor)
    {
      throw new Exception(string.Format("The type {0} does not have  a parameterless constructor and can thus not be loaded as a plugin", Typename));
    }
    instance = constructor.Invoke(null);
    // A created object that does not implement IPowerSensorIO comes back as null.
    return instance as IPowerSensorIO;
  }

  public PluginPowerSensorFactory() {}
}
