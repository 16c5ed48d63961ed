using System;

namespace Infrastructure
{
    /// <summary>
    /// Named parameter sets of type T; one key is active at a time and changes are reported by
    /// EvActiveParamSetChanged.
    /// </summary>
    public interface IParamSetMapGeneric<T>
    {
    // Properties
    int NumParamSets { get; }

    /// <summary>
    /// Direct access to the contained parameter structures
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    T get_ParamClass(string strKey);

    /// <summary>
    /// Marked as an accessor pair with get_ParamClass, giving keyed access to a parameter
    /// structure.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    void set_ParamClass(string strKey, T pParamClass);

    /// <summary>
    /// Retrieve a ParamSet key by its index
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Key")]
    string this[int nIdx]
    {
        // Returns the key at a position, from 0 up to NumParamSets minus one.
        get;
    }

    /// <summary>
    /// Get the actual key used ( for example through the device front end )
    /// </summary>
    string ActKey
    {
        // The key of the set that is active now.
        get;
    }

    /// <summary>
    /// Get or set the basepath to the paramsetfile ( probably ParamSetWriter will be used
    /// to actually write or read a sinlge key to/from the file
    /// </summary>
    string ParamFilePath
    {
        // Base folder for the file of parameter sets.
        get;
        set;
    }

    /// <summary>
    /// Get the name of the paramset file
    /// </summary>
    string ParamFileName
    {
        // The file name only; the folder comes from ParamFilePath.
        get;
    }

    /// <summary>
    /// This method is for "JIT" paramset initialization
    /// </summary>
    /// <returns>Initial ActKey name</returns>
    string InitializeParamSets(ref int nKeyCount);

    /// <summary>
    /// With this member a new paramset may be filled with default values
    /// </summary>
    /// <param name="strKey">The key under which the paramset should be stored</param>
    /// <returns>The index of the paramset added</returns>
    int AddDefaultParamSet(string strKey);

    /// <summary>
    /// With this member a new paramset may be added to the collection of paramsets
    /// </summary>
    /// <param name="strKey">The key under wich the paramset should be stored</param>
    /// <param name="pParamClass">The data structure to copy into the new paramset instance</param>
    /// <returns>The index of the paramset added</returns>
    int AddParamSet(string strKey, T pParamClass);

    /// <summary>
    /// This member actually activates a parameterset 
    /// </summary>
    int ActivateParams(string strKey);

    /// <summary>
    /// This member removes a paramset from the collection of paramsets
    /// </summary>
    int RemoveParams(string strKey);

    /// <summary>
    /// This member removes all paramsets from the collection of paramsets
    /// </summary>
    void RemoveAllParams();

    /// <summary>
    /// This member reads a paramset from the paramsetfile corresponding to the ParamFile property
    /// </summary>
    /// <param name="strKey">With the key ( for example "BD72" the paramset can be read from the file</param>
    /// <returns>Index of the paramset read</returns>
    int LoadParams(string strKey);

    /// <summary>
    /// This member saves a paramset to the corresponding paramsetfile associates with the ParamFile property
    /// Note that a file with the relevant params must be created ( so writing could be done)
    /// </summary>
    /// <param name="strKey">Key to the paramset to be saved</param>
    int SaveParams(string strKey);

    /// <summary>
    /// This member reads all paramsets from the paramfile
    /// </summary>
    int LoadAllParams(ref int nKeyCount);

    /// <summary>
    /// This member saves all paramsets to the paramfile
    /// </summary>
    int SaveAllParams();

    /// <summary>
    /// Carries the new active key when ActivateParams switches sets.
    /// </summary>
    event DeviceDelegates.ValueChangedDelegate<string> EvActiveParamSetChanged;

    }
}
