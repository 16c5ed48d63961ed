namespace ValmeVan
{
    /// <summary>
    ///  Abstract base class for an image analysis operation.
    ///  
    ///  The way the templated FunctionArgument is defined 
    ///  this class is not accessible from other languages 
    ///  than C++ and is also not accessible when called by C 
    ///  API functions. It is only available for the internal 
    ///  benefit of the C++ core framework.
    ///  
    ///  For external use in C++ the client code should derive 
    ///  from ImageOperationBase&lt;T&gt; where the template paramter
    ///  is the respective septicific ParameterSet, i.e. 
    ///  
    ///  class FiducialSearch s : public ImageOperationBase&lt;FiducialSearchParameter&gt;
    ///  
    ///  This way the client gets access to all methods but lets 
    ///  the library figure out the concrete datatype of the
    ///  FunctionArgument.
    /// </summary>
    /// <typeparam name="TParamStruct"></typeparam>
    /// <typeparam name="TResults"></typeparam>
    public interface IImageAnalysisOp<TParamStruct, TResults> : IImageOp<TParamStruct>, IIPDisplayProps
    {
        /// <summary>
        /// The results type is fixed by each concrete operator, for example IIntensityCheckResults.
        /// </summary>
        TResults IPResults { get; }
    }
}
