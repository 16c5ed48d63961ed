using System.Runtime.CompilerServices;

namespace TalteVio
{
    public interface IParamSetMapGeneric<T>
    {
        /// <summary>
        /// Fills nKeyCount with the number of keys found; the string carries the call's result.
        /// </summary>
        string InitializeParamSets(ref int nKeyCount);

        // createdefaultparamset
        int AddDefaultParamSet(string strKey);

        // add a new parameter set for processing with a given key
        int AddParamSet(string strKey, T pParamClass);

        // activate the parameter set for the given key
        int ActivateParams(string strKey);

        // remove all parameter sets
        void RemoveAllParams();

        // load parameters from parameterfile for given key
        int LoadParams(string strKey);

        // save parameters for given key to parameterfile
        int SaveParams(string strKey);

        // load parameters from xml for all keys
        int LoadAllParams(ref int nKeyCount);

        // save parameters for all keys
        int SaveAllParams();

        int NumParamSets
        {
            get;
        }

        /// <summary>
        /// SpecialName marks these as the getter and setter of a keyed ParamClass property.
        /// </summary>
        [SpecialName]
        T get_ParamClass(string strKey);

        [SpecialName]
        void set_ParamClass(string strKey, T pParamClass);

        /// <summary>
        /// IndexerName makes this indexer appear as the member Key, which returns a key by its
        /// position.
        /// </summary>
        [IndexerName("Key")]
        string this[int nIdx]
        {
            get;
        }

        string ActKey
        {
            get;
        }

        string ParamFilePath
        {
            get;
            set;
        }

        string ParamFileName
        {
            get;
        }
    }
}
