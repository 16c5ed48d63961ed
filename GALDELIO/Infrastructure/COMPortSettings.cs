using System;

namespace Infrastructure
{
   /// <summary>
   /// Struktur mit Parametern für COM-Port Zugriffsmethoden.
   /// </summary>
   public class COMPortSettings
   {
      /// <summary>
      /// Constructor with default values
      /// </summary>
      public COMPortSettings()
      {
         // Defaults are COM1 at 9600 baud, 8 data bits, no parity, 1 stop bit and no handshake,
         // with no event character and no event mask.
         m_nComport = 1;
         m_eBaudrate = EBaudrate.EBaud9600;
         m_eDataBits = EDataBits.EData8;
         m_eParity = EParity.EParNone;
         m_eStopBits = EStopBits.EStop1;
         m_eHandshake = EHandshake.EHandshakeOff;
         m_nEventChar = 0;
         m_nEvent = 0;
      }

      /// <summary>
      /// Copies every field by value. A null pData throws NullReferenceException.
      /// </summary>
      public void Copy(COMPortSettings pData)
      {
         m_nComport = pData.m_nComport;
         m_eBaudrate = pData.m_eBaudrate;
         m_eDataBits = pData.m_eDataBits;
         m_eParity = pData.m_eParity;
         m_eStopBits = pData.m_eStopBits;
         m_eHandshake = pData.m_eHandshake;
         m_nEventChar = pData.m_nEventChar;
         m_nEvent = pData.m_nEvent;
      }
      /// <summary>
      /// Die Comport-Nummer (z.B. 1 für COM1, 2 für COM2)
      /// </summary>
      public UInt16 m_nComport;
      /// <summary>
      /// Eine der Baudraten in Enum EBaudrate
      /// </summary>
      public EBaudrate m_eBaudrate;
      /// <summary>
      /// Die Anzahl der Datenbits in einem Byte (7 oder 8)
      /// </summary>
      public EDataBits m_eDataBits;
      /// <summary>
      /// Einer der Paritätswerte in Enum EParity
      /// </summary>
      public EParity m_eParity;
      /// <summary>
      /// Anzahl der Stop-Bits in einem Byte
      /// </summary>
      public EStopBits m_eStopBits;
      /// <summary>
      /// Handshake-Variante
      /// </summary>
      public EHandshake m_eHandshake;
      /// <summary>
      /// COM-Port Event-Char (wenn vorhanden)
      /// </summary>
      public byte m_nEventChar;
      /// <summary>
      /// Windows COM-Port Event-Maske
      /// </summary>
      public uint m_nEvent;
   } // .. struct COMPortSettings
}
