/*
 * Holds one channel's limit settings (an option byte and two thresholds) and classifies a measured
 * value against them. The result is a LimitInformation carrying a channel index, a text message
 * and a hit level. The option byte packs a limit mode in its low three bits and an edge mode in
 * bits 3 to 5. CheckValueIfLimitExceeded decodes both and tests them in a fixed order, so the
 * first matching condition decides the result. Channel numbers 2 to 7 map onto the static name
 * table.
 */
namespace GALDELIO.Core.Device.SyreDex {
  using System;


  [Serializable()]
  public class Limit {
    private byte myOption;
    private byte myChannel;
    private double myLimit1;
    private double myLimit2;
    /// <summary>
    /// Names are indexed by channel minus 2, so channel 2 is "Ch1" and channel 7 is "Power 2".
    /// </summary>
    private static string[] myChannelNames;

    static Limit() {
      string[] strArrays = new string[6];
      strArrays[0] = "Ch1";
      strArrays[1] = "Ch2";
      strArrays[2] = "Ch3";
      strArrays[3] = "Ch4";
      strArrays[4] = "Power 1";
      strArrays[5] = "Power 2";
      Limit.myChannelNames = strArrays;
    }

    /// <summary>
    /// Option 0 makes every check report the limit as disabled.
    /// </summary>
    public Limit()
      : this(0, 0, 0, 0) {
    }

    /// <summary>
    /// Only the channel is set, and option 0 keeps the limit disabled until Option is assigned.
    /// </summary>
    public Limit(byte theChannenl)
      : this(0, theChannenl, 0, 0) {
    }

    public Limit(byte theOption, byte theChannel, double theLimit1, double theLimit2) {
      this.myOption = theOption;
      this.myChannel = theChannel;
      this.myLimit1 = theLimit1;
      this.myLimit2 = theLimit2;
    }

    public byte Option {
      get {
        return this.myOption;
      }
      set {
        this.myOption = value;
      }
    }

    public byte Channel {
      get {
        return this.myChannel;
      }
      set {
        this.myChannel = value;
      }
    }

    public double Limit1 {
      get {
        return this.myLimit1;
      }
      set {
        this.myLimit1 = value;
      }
    }

    public double Limit2 {
      get {
        return this.myLimit2;
      }
      set {
        this.myLimit2 = value;
      }
    }

    /// <summary>
    /// Type 3 is rejected unless L1 is below L2, and type 4 unless L1 is above L2; any other type
    /// passes. For example, type 3 with 8 and 5 gives false.
    /// </summary>
    private bool ValidateLimits(byte theType, double L1, double L2) {
      bool isValid;
      if (theType == 3 && L1 >= L2) {
        isValid = false;
      } else if (theType == 4 && L1 <= L2) {
        isValid = false;
      } else {
        isValid = true;
      }
      return isValid;
    }

    public LimitInformation CheckValueIfLimitExceeded(byte theChannel, double theValue, DateTime theDate) {
      double myLimit1a;
      double myLimit2a;
      byte hitResult;
      string message;
      byte limitMode;
      byte edgeMode;
      byte index;
      // With option 0 the method returns hit result 0 before the channel range check below runs.
      if (this.myOption == 0) {
        return new LimitInformation((byte)(theChannel - 2), string.Format("{0} limit disabled at {1}", Limit.myChannelNames[theChannel - 2], theDate), 0);
      }
      if (theChannel < 2 || theChannel > 7) {
        throw new InvalidOperationException("Invalid Channel");
      }
      myLimit1a = this.Limit1;
      myLimit2a = this.Limit2;
      index = (byte)(theChannel - 2);
      message = string.Format("{0} within limits at {1}", Limit.myChannelNames[theChannel - 2], theDate);
      hitResult = 0;
      // The low three bits pick the limit mode and bits 3 to 5 pick the edge mode. Option 18 gives
      // limitMode 2 and edgeMode 16.
      limitMode = (byte)(this.Option & 7);
      edgeMode = (byte)(this.Option & 56);
      // Branches are tried in order and the first match wins: limit hits give 2, edge hits give 1,
      // and no match leaves 0. With Option 18, Limit1 5 and Limit2 10, value 12 is a limit hit
      // (2), value 7 is a falling edge (1), and value 3 is within limits (0).
      if (limitMode == 2 && theValue > myLimit2a) {
        hitResult = 2;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (edgeMode == 16 && theValue > myLimit1a) {
        hitResult = 1;
        message = string.Format("{0} falling Edge at limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (limitMode == 1 && theValue < myLimit2a) {
        hitResult = 2;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (edgeMode == 8 && theValue < myLimit1a) {
        hitResult = 1;
        message = string.Format("{0} rising Edge at limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (limitMode == 3 && theValue > myLimit1a && theValue < myLimit2a) {
        hitResult = 2;
        message = string.Format("{0} exceeded limit {1}-{2} at {3} ({4})", Limit.myChannelNames[index], myLimit2a, myLimit1a, theDate, theValue);
      } else if (edgeMode == 24 && theValue > myLimit1a && theValue < myLimit2a) {
        hitResult = 1;
        message = string.Format("{0} Edge at limit {1}-{2} at {3} ({4})", Limit.myChannelNames[index], myLimit2a, myLimit1a, theDate, theValue);
      } else if (limitMode == 4 && theValue < myLimit1a) {
        hitResult = 2;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (limitMode == 4 && theValue > myLimit2a) {
        hitResult = 2;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      } else if (edgeMode == 32 && theValue < myLimit1a) {
        hitResult = 1;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit1a, theDate, theValue);
      } else if (edgeMode == 32 && theValue > myLimit2a) {
        hitResult = 1;
        message = string.Format("{0} exceeded limit {1} at {2} ({3})", Limit.myChannelNames[index], myLimit2a, theDate, theValue);
      }
      // The index is the zero-based channel number used for the name table.
      return new LimitInformation(index, message, hitResult);
    }
  }
}
