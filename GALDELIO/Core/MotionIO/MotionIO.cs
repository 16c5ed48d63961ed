/*
 * Defines immutable event-argument types that carry motion controller notifications to handlers: a
 * pad result, a changed item value, axis positions before and after a change, and a finished
 * transaction id. Each type takes all its values in its constructor, keeps them in private fields
 * and exposes them only through getters, so a handler cannot change what later handlers of the
 * same event see. The types share no state and need no call order.
 */
using System;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.MotionIO
{
  using Enumerations;

  /// <summary>
  /// Reports a pad id with an integer result, both fixed when the event is raised.
  /// </summary>
  public class InlineProcessControlFinishedEventArgs : EventArgs
  {
    public InlineProcessControlFinishedEventArgs(int thePadId,
                                                 int theResult)
    {
      m_PadId = thePadId;
      m_Result = theResult;
    }

    public int PadId
    {
      get
      {
        return m_PadId;
      }
    }

    public int Result
    {
      get
      {
        // The constructor's int is held as a double; every int converts to double exactly, so this
        // cast returns the value passed in, e.g. 7 comes back as 7 and -3 as -3.
        return (int)m_Result;
      }
    }

    private int m_PadId;
    private double m_Result;
  }

  /// <summary>
  /// Pairs an item id with its new value; the value stays a double with no rounding or range check.
  /// </summary>
  public class ItemValueChangedEventArgs : EventArgs
  {
    public ItemValueChangedEventArgs(int theItemId,
                                     double theNewValue)
    {
      m_ItemId = theItemId;
      m_NewValue = theNewValue;
    }

    public int ItemId
    {
      get
      {
        return m_ItemId;
      }
    }

    public double NewValue
    {
      get
      {
        return m_NewValue;
      }
    }

    private int m_ItemId;
    private double m_NewValue;
  }

  /// <summary>
  /// Holds a coordinate mask and all six coordinates; the constructor stores every coordinate
  /// whatever bits the mask carries, so nothing here marks which values the raiser filled.
  /// </summary>
  public class PositionChangedEventArgs : EventArgs
  {
    public PositionChangedEventArgs(int thePositionMask,
                                    double theX,
                                    double theY,
                                    double theZ,
                                           double theZ1,
                                     double theZ2,
                               double theZ3)
    {
      m_PositionMask = thePositionMask;
      m_X = theX;
      m_Y = theY;
      m_Z = theZ;
         m_Z1 = theZ1;
         m_Z2 = theZ2;
         m_Z3 = theZ3;
    }

    public int PositionMask
    {
      get
      {
        return m_PositionMask;
      }
    }

    public double X
    {
      get
      {
        return m_X;
      }
    }

    public double Y
    {
      get
      {
        return m_Y;
      }
    }

    public double Z
    {
      get
      {
        return m_Z;
      }
    }

       public double Z1
       {
         get
         {
           return m_Z1;
         }
       }

       public double Z2
       { 
         get
         {
           return m_Z2;
         }
       }

       public double Z3
       {
         get
         {
           return m_Z3;
         }
       }

    private int m_PositionMask;
    private double m_X;
    private double m_Y;
    private double m_Z;
       private double m_Z1;
       private double m_Z2;
       private double m_Z3;
  }

  /// <summary>
  /// Same fields and getters as PositionChangedEventArgs, but a separate type, so handlers of the
  /// two events take distinct argument types.
  /// </summary>
  public class PositionChangingEventArgs : EventArgs
  {
    public PositionChangingEventArgs(int thePositionMask,
                                     double theX,
                                     double theY,
                                     double theZ,
                                     double theZ1,
                                     double theZ2,
                                     double theZ3)
    {
      m_PositionMask = thePositionMask;
      m_X = theX;
      m_Y = theY;
      m_Z = theZ;
      m_Z1 = theZ1;
      m_Z2 = theZ2;
      m_Z3 = theZ3;
    }

    public int PositionMask
    {
      get
      {
        return m_PositionMask;
      }
    }

    public double X
    {
      get
      {
        return m_X;
      }
    }

    public double Y
    {
      get
      {
        return m_Y;
      }
    }

    public double Z
    {
      get
      {
        return m_Z;
      }
    }

    public double Z1
    {
      get
      {
        return m_Z1;
      }
    }

    public double Z2
    { 
      get
      {
        return m_Z2;
      }
    }

    public double Z3
    {
      get
      {
        return m_Z3;
      }
    }

    private int m_PositionMask;
    private double m_X;
    private double m_Y;
    private double m_Z;
    private double m_Z1;
    private double m_Z2;
    private double m_Z3;
  }

  /// <summary>
  /// Names the finished transaction by an unsigned id, so the id ranges from 0 to 4294967295 and is
  /// never negative.
  /// </summary>
  public class TransactionFinishedEventArgs : EventArgs
  {
    public TransactionFinishedEventArgs(uint theTransactionId)
    {
      m_TransactionId = theTransactionId;
    }

    public uint TransactionId
    {
      get
      {
        return m_TransactionId;
      }
    }

    private uint m_TransactionId;
  }
}
