namespace ValmeVan
{
    using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Internal; picks a strategy from the processor's state.
	/// </summary>
	interface IIPOpProcessorAuto
    {
		IIPOpProcessorStratBase FindSuitableStrat();
    }

    public interface IIPOpProcessorStratBase     
    {
        /// <summary>
        /// reference to processor (or NULL if not added to any processor)
        /// </summary>
        IIPOpProcessor Processor { get; set; } 

        /// <summary>
        /// results are retrievable when calc is successfully executed
        /// </summary>
        /// <param name="bValid">results to be retrieved are actually valid</param>
        /// <returns>status code</returns>
        int Calc(ref bool bValid);
        /// <summary>
        /// After this, ResultBase should no longer report valid results.
        /// </summary>
        void ClearResults();
        IResultBase ResultBase { get; } 
    }

    public interface IIPOpProcessorStrat<TResults> : IIPOpProcessorStratBase
        where TResults : class, IResultBase, new()
    {
        /// <summary>
        /// TResults needs a parameterless constructor so the strategy can create an empty result
        /// object.
        /// </summary>
        TResults Results { get; }
    }
    
    public interface IIPOpProcessor : IImageOpBase
    {
        IIPOpProcessorStratBase Strat
        {
            get;
            set;
        }
        
        /// <summary>
        /// Returns false when the operator cannot be added.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool AddOp(IImageOpBase pOp);

        [return: MarshalAs(UnmanagedType.U1)]
        bool RemoveOp(IImageOpBase pOp);
        void RemoveOps();

        /// <summary>
        /// Marshalled as one byte.
        /// </summary>
        bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }

        int NumOps
        {
            get;
        }

        /// <summary>
        /// Sizes are boxed as ValueType; the setter must receive the same concrete type the getter
        /// returns.
        /// </summary>
        ValueType GetImgDim();
        void SetImgDim(ValueType dim);
        ValueType GetClientWndDim();
        void SetClientWndDim(ValueType dim);

        IList<IImageOpBase> Ops 
		{ 
		       get;
		}

        IResultBase ResultBase 
        { 
            get;set; 
        }
    }
}
