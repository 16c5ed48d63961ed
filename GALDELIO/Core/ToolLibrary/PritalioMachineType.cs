namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// This enumeration is used to switch the current material list
    /// depending on the selected machine type
    /// </summary>
    public enum PritalioMachineType
    {
        /// <summary>
        /// type is undefined (machine is not connected)
        /// </summary>
        PritalioMachineType_Undefined = 0,
        /// <summary>
        /// Pritalio E33
        /// </summary>
        PritalioMachineType_E33 = 1,
        /// <summary>
        /// Pritalio S43
        /// </summary>
        PritalioMachineType_S43 = 2,
        /// <summary>
        /// Pritalio S62
        /// </summary>
        PritalioMachineType_S62 = 3,
        /// <summary>
        /// Pritalio S63
        /// </summary>
        PritalioMachineType_S63 = 4,
        /// <summary>
        /// Pritalio S100
        /// </summary>
        PritalioMachineType_S100 = 5,
        /// <summary>
        /// Pritalio S103
        /// </summary>
        PritalioMachineType_S103 = 6,
        /// <summary>
        /// Pritalio H103 
        /// </summary>
        PritalioMachineType_H103 = 7,
        /// <summary>
        /// Pritalio PW104 
        /// </summary>
        PritalioMachineType_PW104 = 8,
        /// <summary>
        /// Pritalio E34 
        /// </summary>
        PritalioMachineType_E34 = 9,
        /// <summary>
        /// Pritalio E44
        /// </summary>
        PritalioMachineType_E44 = 10,
        /// <summary>
        /// Pritalio H100 
        /// </summary>
        PritalioMachineType_H100 = 11,
        /// <summary>
        /// Pritalio X60 
        /// </summary>
        PritalioMachineType_X60 = 12,
        /// <summary>
        /// Pritalio S104 
        /// </summary>
        PritalioMachineType_S104 = 13,
        None = PritalioMachineType_Undefined,
        PritalioMachineType_NoPritalio = 24000,
        C60,
        C30,
        C43,
        U23,
        CircuitViser,
        C20,
        LM34,
        S626,
        CircuitBoardPlotter3
    };
}
